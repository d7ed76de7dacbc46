using System.Collections.Generic;
using PT.FrameworkIntegration.DAL;

namespace CalviNor.Utils
{
    /// <summary>
    /// The object an edit dialog works on, with the validator that checks it against the objects already
    /// stored and the session scope that saves it.
    /// </summary>
    public class GenericObjectView<T>
    {
        /// <summary>Returns an empty string for a valid object, else the error to show.</summary>
        public delegate string ObjectValidatorDelegate(T businessObject, IList<T> businessObjects);

        private readonly ISessionScope scope;
        private readonly IList<T> businessObjects;
        private readonly ObjectValidatorDelegate validator;

        /// <param name="businessObjects">The stored objects the validator compares with (null for none).</param>
        public GenericObjectView(ISessionScope scope, T businessObject, IList<T> businessObjects, ObjectValidatorDelegate validator)
        {
            this.scope = scope;
            BusinessObject = businessObject;
            this.businessObjects = businessObjects ?? new List<T>();
            this.validator = validator;
        }

        public T BusinessObject { get; private set; }

        public string ValidateObject()
        {
            return validator == null ? string.Empty : validator(BusinessObject, businessObjects) ?? string.Empty;
        }

        public void SaveObject()
        {
            scope.SaveOrUpdate(BusinessObject);
        }

        /// <summary>Saves the object when it is valid; returns the validation error, empty when saved.</summary>
        public string ValidateAndSaveObject()
        {
            string errors = ValidateObject();
            if (errors == string.Empty) SaveObject();
            return errors;
        }
    }
}
