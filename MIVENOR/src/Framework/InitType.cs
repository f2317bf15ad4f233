namespace MIVENOR.Framework
{
    //! How a [ConfigProperty] is initialized when the settings object is created
    public enum InitType
    {
        //! Only read from the .INI (or its DefaultValue)
        None,
        //! Read, then handed to the property's setter
        Set
    }
}
