/*
 * Result of offline validation: the parameterless constructor builds a failed response with no
 * license, and the other builds a successful response that carries the license.
 */
namespace Logic.Features.Licensing
{
    public class OfflineLicenseResponse
    {
        public bool Success { get; set; }
        public PellaToLicense? License { get; set; }

        public OfflineLicenseResponse()
        {
            Success = false;
            License = null;
        }

        public OfflineLicenseResponse(PellaToLicense license)
        {
            Success = true;
            License = license;
        }
    }
}
