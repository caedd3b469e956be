/*
 * A short example: calls the dongle runtime through NativeMethods, the 64-bit class in a 64-bit
 * process and the 32-bit class otherwise, and prints the version, the info document, a date turned
 * into a dog time and back, and a login, which the runtime refuses while no key is attached.
 */
using System;
using N32 = SuperDog.Internal.NativeMethods32.NativeMethods;
using N64 = SuperDog.Internal.NativeMethods64.NativeMethods;

namespace SuperDog.Example
{
    internal static class Program {

        private const string VendorCode = "example vendor code";

        private static void Main() {
            bool x64 = IntPtr.Size == 8;
            Console.WriteLine(x64 ? "64-bit process: NativeMethods64" : "32-bit process: NativeMethods32");

            int major = 0, minor = 0, buildServer = 0, buildNumber = 0;
            DogStatus status = x64
                ? N64.dog_get_version(ref major, ref minor, ref buildServer, ref buildNumber, VendorCode)
                : N32.dog_get_version(ref major, ref minor, ref buildServer, ref buildNumber, VendorCode);
            Console.WriteLine($"dog_get_version: {status}, {major}.{minor}.{buildServer}.{buildNumber}");

            string info = null;
            status = x64
                ? N64.dog_get_info("<scope />", "<format />", VendorCode, ref info)
                : N32.dog_get_info("<scope />", "<format />", VendorCode, ref info);
            Console.WriteLine($"dog_get_info: {status}");
            Console.Write(info);

            long time = 0;
            status = x64
                ? N64.dog_datetime_to_dogtime(29, 2, 2024, 12, 30, 15, ref time)
                : N32.dog_datetime_to_dogtime(29, 2, 2024, 12, 30, 15, ref time);
            Console.WriteLine($"dog_datetime_to_dogtime(2024-02-29 12:30:15): {status}, {time}");

            int day = 0, month = 0, year = 0, hour = 0, minute = 0, second = 0;
            status = x64
                ? N64.dog_dogtime_to_datetime(time, ref day, ref month, ref year, ref hour, ref minute, ref second)
                : N32.dog_dogtime_to_datetime(time, ref day, ref month, ref year, ref hour, ref minute, ref second);
            Console.WriteLine($"dog_dogtime_to_datetime({time}): {status}, {year:D4}-{month:D2}-{day:D2} {hour:D2}:{minute:D2}:{second:D2}");

            int handle = 0;
            status = x64 ? N64.dog_login(1, VendorCode, ref handle) : N32.dog_login(1, VendorCode, ref handle);
            Console.WriteLine($"dog_login: {status}");
        }
    }
}
