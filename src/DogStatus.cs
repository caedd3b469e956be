/*
 * Declares the status that every native call except dog_free returns, dog_status in the C
 * signatures beside each extern. It is int-sized to match the native return value, and its
 * numbers are the ones the stand-in runtime in stubs/ returns.
 */
namespace SuperDog
{
    /// <summary>
    /// Success is 0; every other member names why the runtime refused a call.
    /// </summary>
    public enum DogStatus : int {
        Success = 0,
        InvalidParameter = 1,
        InvalidVendorCode = 2,
        KeyNotFound = 3,
        InvalidHandle = 4,
        InvalidTime = 5
    }
}
