namespace TaldalinCommon.Classes
{
    public static class Functions
    {
        /// <summary>
        /// Set by Set_Require_Licence_Validation_To_Run_EveryMonth when a paid licence is due for
        /// its online re-validation.
        /// </summary>
        public static bool IsLicenceRequire_To_Check;
    }
}
