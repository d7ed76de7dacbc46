using System;

namespace CalviNor.Utils
{
    /// <summary>An error in a model run's data after which the run cannot go on.</summary>
    public class ModelException : Exception
    {
        public enum ModelExceptionTypes { CriticalException }

        public ModelException(ModelExceptionTypes type)
            : base("The model run cannot continue (" + type + ")")
        {
            ExceptionType = type;
        }

        public ModelExceptionTypes ExceptionType { get; private set; }
    }
}
