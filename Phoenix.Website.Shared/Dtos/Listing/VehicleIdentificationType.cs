namespace Phoenix.Website.Shared.Dtos.Listing
{
    /// <summary>
    /// ChassisNumber is the zero value and the default when no type is given.
    /// </summary>
    public enum VehicleIdentificationType
    {
        /// <summary>
        /// 7-8-digit identifier
        /// </summary>
        ChassisNumber,

        /// <summary>
        /// 17-digit identifier
        /// </summary>
        VINNumber
    }
}
