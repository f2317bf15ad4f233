/*
 * Declares two attributes that mark members for configuration: ConfigProperty carries an INI
 * section, a property name and an InitType, and RuntimeProperty carries a sharing key. Both are
 * read-only once built, since every setter is private.
 */
using System;

namespace MIVENOR.Framework
{
    [AttributeUsage(AttributeTargets.All)]
    public class ConfigProperty : Attribute
    {
        public InitType InitType { get; private set; }

        //! [Section] in .INI
        public string Section { get; private set; }

        //! "PropertyName" associated to .INI
        public string Property { get; private set; }

        public ConfigProperty()
            : this(null, null, InitType.None)
        {
        }

        public ConfigProperty(InitType initType)
            : this(null, null, initType)
        {
        }

        public ConfigProperty(string section)
            : this(section, null, InitType.None)
        {
        }

        public ConfigProperty(string section, string property)
            : this(section, property, InitType.None)
        {
        }

        /// <summary>
        /// Each shorter constructor forwards here, and a null section or property means none was
        /// given. A bare new ConfigProperty() binds to the parameterless overload rather than this
        /// one.
        /// </summary>
        public ConfigProperty(string section=null, string property=null, InitType initType = InitType.None)
        {
            Section = section;
            Property = property;
            InitType = initType;
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public class RuntimeProperty : Attribute
    {
        //! Key indicates which instance should be shared. 
        //! Null key indicates a new instance for each VM.
        public string Key { get; private set; }

        public RuntimeProperty(string key = null)
        {
            Key = key;
        }
    }
}
