/*
 * An attribute that may appear several times on one property, carrying an optional property name
 * that stays null when the parameterless constructor is used.
 */
using System;

namespace FENVOLIA.Setup.Win
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true, Inherited = false)]
    internal sealed class LoggingAttribute : Attribute
    {
        private readonly string _propertyName;

        public LoggingAttribute(string _propertyName)
        {
            this._propertyName = _propertyName;
        }

        public LoggingAttribute()
        {
        }

        public string PropertyName
        {
            get { return _propertyName; }
        }
    }
}
