/*
 * The public DoProcessing checks the licence first and calls the subclass's protected DoProcessing
 * only when the licence is granted.
 */
namespace GarviTor.Licensing.Utilities
{
    /// <summary>
    /// Processing that runs only once the application's licence has been granted.
    /// </summary>
    public abstract class LicensedProcessor<T>
    {
        protected LicensedProcessor(ApplicationLicenceInfo applicationLicenceInfo)
        {
            LicenceInfo = applicationLicenceInfo;
        }

        public ApplicationLicenceInfo LicenceInfo { get; }

        /// <summary>
        /// errorMessage is always replaced: with the licence error on refusal, otherwise with the
        /// processing message. data is passed by ref so the subclass can replace it.
        /// </summary>
        public bool DoProcessing(string trustedStorage, string releaseDate, ref T data, ref string errorMessage)
        {
            if (!GeneralLicensing.CheckLicence(LicenceInfo, trustedStorage, releaseDate, out var licenceError))
            {
                errorMessage = licenceError;
                return false;
            }

            var result = DoProcessing(ref data, out var processingError);
            errorMessage = processingError;
            return result;
        }

        protected abstract bool DoProcessing(ref T data, out string errorMessage);
    }
}
