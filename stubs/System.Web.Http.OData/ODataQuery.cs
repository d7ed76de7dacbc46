// Stand-in for ASP.NET Web API OData query support: the query options of a request ($filter with eq/ne/gt/ge/lt/le
// joined by and/or, $orderby, $skip, $top, $inlinecount=allpages) applied to an IQueryable as LINQ expressions,
// with server paging (PageSize) that records the next-page link and the count on the request.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Web.Http.Controllers;
using System.Web.Http.Filters;
using System.Web.Http.OData;
using System.Web.Http.OData.Query;

namespace System.Web.Http.OData.Query
{
    public class ODataQuerySettings
    {
        public int? PageSize { get; set; }
    }

    [ODataQueryParameterBinding]
    public class ODataQueryOptions
    {
        internal const string NextPageLinkKey = "MS_NextPageLink", InlineCountKey = "MS_InlineCount";
        private readonly Dictionary<string, string> options;

        public ODataQueryOptions(HttpRequestMessage request)
        {
            Request = request;
            options = request.GetQueryNameValuePairs().GroupBy(p => p.Key).ToDictionary(g => g.Key, g => g.Last().Value);
        }

        public HttpRequestMessage Request { get; private set; }

        public virtual IQueryable ApplyTo(IQueryable query, ODataQuerySettings querySettings)
        {
            string value;
            if (options.TryGetValue("$filter", out value))
            {
                ParameterExpression item = Expression.Parameter(query.ElementType, "x");
                query = Call(query, "Where", new[] { query.ElementType }, Expression.Quote(Expression.Lambda(new FilterParser(value, item).Parse(), item)));
            }
            if (options.TryGetValue("$inlinecount", out value) && value == "allpages")
                Request.Properties[InlineCountKey] = (long)query.Provider.Execute<int>(Expression.Call(typeof(Queryable), "Count", new[] { query.ElementType }, query.Expression));
            if (options.TryGetValue("$orderby", out value))
            {
                bool first = true;
                foreach (string clause in value.Split(','))
                {
                    string[] parts = clause.Trim().Split(' ');
                    ParameterExpression item = Expression.Parameter(query.ElementType, "x");
                    bool descending = parts.Length > 1 && parts[parts.Length - 1] == "desc";
                    Expression key = FilterParser.Path(item, parts[0]);
                    query = Call(query, (first ? "OrderBy" : "ThenBy") + (descending ? "Descending" : ""), new[] { query.ElementType, key.Type }, Expression.Quote(Expression.Lambda(key, item)));
                    first = false;
                }
            }
            // A $skip or $top that is not a whole number throws FormatException here, where Web
            // API OData rejects it with a 400 response.
            int skip = options.TryGetValue("$skip", out value) ? int.Parse(value) : 0;
            if (skip > 0)
                query = Call(query, "Skip", new[] { query.ElementType }, Expression.Constant(skip));
            int? top = options.TryGetValue("$top", out value) ? int.Parse(value) : (int?)null;
            if (top.HasValue && !querySettings.PageSize.HasValue)
                query = Call(query, "Take", new[] { query.ElementType }, Expression.Constant(top.Value));
            if (querySettings.PageSize.HasValue)
            {
                int pageSize = querySettings.PageSize.Value;
                List<object> page = query.Cast<object>().Take(Math.Min(top ?? int.MaxValue, pageSize + 1)).ToList();
                if (page.Count > pageSize)
                {
                    page.RemoveAt(pageSize);
                    UriBuilder next = new UriBuilder(Request.RequestUri);
                    next.Query = string.Join("&", options.Where(o => o.Key != "$skip").Select(o => o.Key + "=" + Uri.EscapeDataString(o.Value))
                        .Concat(new[] { "$skip=" + (skip + pageSize) }));
                    Request.Properties[NextPageLinkKey] = next.Uri;
                }
                query = Call(page.AsQueryable(), "Cast", new[] { query.ElementType });
            }
            return query;
        }

        private static IQueryable Call(IQueryable query, string method, Type[] types, params Expression[] arguments)
        {
            return query.Provider.CreateQuery(Expression.Call(typeof(Queryable), method, types, new[] { query.Expression }.Concat(arguments).ToArray()));
        }
    }

    [ODataQueryParameterBinding]
    public class ODataQueryOptions<TEntity> : ODataQueryOptions
    {
        public ODataQueryOptions(HttpRequestMessage request)
            : base(request)
        {
        }
    }

    /// <summary>Reads an ODataQueryOptions parameter from the request.</summary>
    [AttributeUsage(AttributeTargets.Class, Inherited = true)]
    public sealed class ODataQueryParameterBindingAttribute : ParameterBindingAttribute
    {
        public override HttpParameterBinding GetBinding(HttpParameterDescriptor parameter)
        {
            return new Binding(parameter);
        }

        private class Binding : HttpParameterBinding
        {
            public Binding(HttpParameterDescriptor descriptor) : base(descriptor) { }

            public override Threading.Tasks.Task ExecuteBindingAsync(Metadata.ModelMetadataProvider metadataProvider, HttpActionContext actionContext, Threading.CancellationToken cancellationToken)
            {
                SetValue(actionContext, Activator.CreateInstance(Descriptor.ParameterType, actionContext.Request));
                return Threading.Tasks.Task.FromResult(0);
            }
        }
    }

    /// <summary>$filter: comparisons of a property path (a/b) with a literal, joined by and/or, with parentheses.</summary>
    internal class FilterParser
    {
        private static readonly Dictionary<string, ExpressionType> Operators = new Dictionary<string, ExpressionType>
        {
            { "eq", ExpressionType.Equal }, { "ne", ExpressionType.NotEqual }, { "gt", ExpressionType.GreaterThan },
            { "ge", ExpressionType.GreaterThanOrEqual }, { "lt", ExpressionType.LessThan }, { "le", ExpressionType.LessThanOrEqual }
        };
        private readonly List<string> tokens;
        private readonly ParameterExpression item;
        private int position;

        public FilterParser(string filter, ParameterExpression item)
        {
            tokens = Regex.Matches(filter, @"\w*'(?:[^']|'')*'|[()]|[^\s()]+").Cast<Match>().Select(m => m.Value).ToList();
            this.item = item;
        }

        public Expression Parse()
        {
            Expression expression = ParseAnd();
            while (Accept("or"))
                expression = Expression.OrElse(expression, ParseAnd());
            return expression;
        }

        public static Expression Path(Expression item, string path)
        {
            return path.Split('/').Aggregate(item, Expression.PropertyOrField);
        }

        private Expression ParseAnd()
        {
            Expression expression = ParseComparison();
            while (Accept("and"))
                expression = Expression.AndAlso(expression, ParseComparison());
            return expression;
        }

        private Expression ParseComparison()
        {
            if (Accept("("))
            {
                Expression inner = Parse();
                Accept(")");
                return inner;
            }
            Expression property = Path(item, tokens[position++]);
            // An unknown operator, or a function call such as substringof, fails here with
            // KeyNotFoundException. Web API OData parses such functions and answers a bad query
            // with 400.
            ExpressionType comparison = Operators[tokens[position++]];
            Expression literal = Literal(tokens[position++], property.Type);
            if (property.Type == typeof(string) && comparison != ExpressionType.Equal && comparison != ExpressionType.NotEqual)
                return Expression.MakeBinary(comparison, Expression.Call(typeof(string), "Compare", null, property, literal), Expression.Constant(0));
            return Expression.MakeBinary(comparison, property, literal);
        }

        private static Expression Literal(string token, Type type)
        {
            Type target = Nullable.GetUnderlyingType(type) ?? type;
            object value = null;
            if (token != "null")
            {
                // A literal written as prefix'text' keeps only the text, and '' becomes a single
                // quote, so 'it''s' gives it's. The text is converted to the property's type, with
                // enums parsed by name, so the prefix is never checked against the property as the
                // OData parser does.
                string text = token.EndsWith("'") ? token.Substring(token.IndexOf('\'') + 1).TrimEnd('\'').Replace("''", "'") : token;
                value = target.IsEnum ? Enum.Parse(target, text) : target == typeof(DateTime) ? DateTime.Parse(text, CultureInfo.InvariantCulture)
                    : Convert.ChangeType(text, target, CultureInfo.InvariantCulture);
            }
            return Expression.Constant(value, type);
        }

        private bool Accept(string token)
        {
            if (position < tokens.Count && tokens[position] == token)
            {
                position++;
                return true;
            }
            return false;
        }
    }
}

namespace System.Web.Http.OData
{
    /// <summary>Applies the request's query options to the IQueryable an action returns.</summary>
    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method, Inherited = true, AllowMultiple = false)]
    public class EnableQueryAttribute : ActionFilterAttribute
    {
        public int PageSize { get; set; }

        public override void OnActionExecuted(HttpActionExecutedContext actionExecutedContext)
        {
            ObjectContent content = actionExecutedContext.Response == null ? null : actionExecutedContext.Response.Content as ObjectContent;
            // Only an IQueryable value is queried, and this happens even on an error status. Web
            // API OData queries successful responses only, and it also accepts IEnumerable
            // results.
            if (content != null && content.Value is IQueryable)
                content.Value = new ODataQueryOptions(actionExecutedContext.Request)
                    .ApplyTo((IQueryable)content.Value, new ODataQuerySettings { PageSize = PageSize > 0 ? PageSize : (int?)null });
        }
    }

    /// <summary>A page of results with the link to the next page and the total count.</summary>
    public class PageResult<T>
    {
        public PageResult(IEnumerable<T> items, Uri nextPageLink, long? count)
        {
            Items = items;
            NextPageLink = nextPageLink;
            Count = count;
        }

        public IEnumerable<T> Items { get; private set; }
        public Uri NextPageLink { get; private set; }
        public long? Count { get; private set; }
    }
}

namespace System.Web.Http
{
    public static class ODataHttpConfigurationExtensions
    {
        /// <summary>Applies the query options to every action that returns IQueryable or IQueryable&lt;T&gt;.</summary>
        public static void AddODataQueryFilter(this HttpConfiguration configuration)
        {
            configuration.Services.Add(typeof(IFilterProvider), new QueryFilterProvider());
        }

        private class QueryFilterProvider : IFilterProvider
        {
            public IEnumerable<FilterInfo> GetFilters(HttpConfiguration configuration, HttpActionDescriptor actionDescriptor)
            {
                Type type = actionDescriptor.ReturnType;
                bool queryable = type != null && (type == typeof(IQueryable) || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(IQueryable<>));
                if (queryable && !actionDescriptor.GetCustomAttributes<EnableQueryAttribute>().Any())
                    yield return new FilterInfo(new EnableQueryAttribute(), FilterScope.Global);
            }
        }
    }
}

namespace System.Net.Http
{
    public static class ODataHttpRequestMessageExtensions
    {
        public static Uri GetNextPageLink(this HttpRequestMessage request)
        {
            object link;
            return request.Properties.TryGetValue(ODataQueryOptions.NextPageLinkKey, out link) ? (Uri)link : null;
        }

        public static long? GetInlineCount(this HttpRequestMessage request)
        {
            object count;
            return request.Properties.TryGetValue(ODataQueryOptions.InlineCountKey, out count) ? (long?)count : null;
        }
    }
}
