namespace MIVENOR.Framework
{
    //! How a [ConfigProperty] is initialized when the settings object is created
    public enum InitType
    {
        //! Only read from the .INI (or its DefaultValue)
        None,
        //! Read, then set again so that the value is written to the .INI
        Set
    }
}
