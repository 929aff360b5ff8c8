/*
 * Wraps either a reflected field or a reflected property so callers can read, write, name and type
 * a data member without checking which kind it is. Each constructor sets only one of the two, and
 * every method uses the field when there is one and otherwise the property.
 */
using System;
using System.Reflection;

namespace Assets.Plugins.EntityToPlayerPrefs
{
    public class DataMemberInfo
    {
        private readonly FieldInfo _fieldInfo;
        private readonly PropertyInfo _propertyInfo;

        public DataMemberInfo(FieldInfo fieldInfo)
        {
            _fieldInfo = fieldInfo;
        }
        public DataMemberInfo(PropertyInfo propertyInfo)
        {
            _propertyInfo = propertyInfo;
        }

        public T GetValue<T>(object entity)
        {
            // The cast to T unboxes, so for value types T must match the member's exact type: an
            // int member read with GetValue<long> throws InvalidCastException.
            var value = _fieldInfo != null ? _fieldInfo.GetValue(entity) : _propertyInfo.GetValue(entity, null);
            return (T)value;
        }
        public void SetValue(object entity, object value)
        {
            if (_fieldInfo != null)
                _fieldInfo.SetValue(entity, value);
            else
                _propertyInfo.SetValue(entity, value, null);
        }

        public string GetName()
        {
            return _fieldInfo != null ? _fieldInfo.Name : _propertyInfo.Name;
        }

        public Type GetMemberInfoType()
        {
            return _fieldInfo != null ? _fieldInfo.FieldType : _propertyInfo.PropertyType;
        }
    }

}
