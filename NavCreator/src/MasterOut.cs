namespace NavCreator
{
    /// <summary>
    /// Controllo del volume del brano
    /// </summary>
    class MasterOut : GainPlugin
    {
        /// <summary>
        /// All gain behaviour comes from GainPlugin, and this type adds nothing to it.
        /// </summary>
        public MasterOut()
        {

        }
    }
}
