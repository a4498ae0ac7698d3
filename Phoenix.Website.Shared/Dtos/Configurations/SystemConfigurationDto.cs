/*
 * Holds system-wide settings: a live flag, build-version visibility, and two intervals given in
 * seconds.
 */
namespace Phoenix.Website.Shared.Dtos.Configurations
{
    public class SystemConfigurationDto
    {
        public bool IsLive { get; set; }
        public bool IsBuildVersionVisible { get; set; }

        public int FetchTimeInSeconds { get; set; }

        public int ViewFlushTimeInSeconds { get; set; }

        /// <summary>
        /// Builds a new public object carrying only IsBuildVersionVisible; IsLive and both
        /// intervals are left out of it.
        /// </summary>
        public PublicSystemConfigurationDto ToPublic()
        {
            return new PublicSystemConfigurationDto
            {
                IsBuildVersionVisible = IsBuildVersionVisible
            };
        }
    }
}
