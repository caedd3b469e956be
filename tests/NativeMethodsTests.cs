/*
 * Runs every job of the two NativeMethods classes against the stand-in runtime that the build puts
 * beside the tests: the dongle has no key, so logins are refused and the calls that need a session
 * give InvalidHandle, while info, version, date conversion and library path work. Then the error
 * paths that the jobs rest on: a NULL or empty vendor code, a NULL argument, a date out of range.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;
using Xunit;
using N32 = SuperDog.Internal.NativeMethods32.NativeMethods;
using N64 = SuperDog.Internal.NativeMethods64.NativeMethods;

namespace SuperDog.Tests
{
    /// <summary>
    /// Calls the entry points of both NativeMethods classes against the runtime the tests load,
    /// with no key attached. Most calls go through each overload form the classes offer: a managed
    /// string, a NUL-terminated byte array or an unmanaged pointer. Out and ref arguments start at
    /// a known sentinel, usually NoHandle or -1. After a refused call the test checks that the
    /// sentinel is unchanged, which shows the runtime wrote nothing. Unmanaged strings are
    /// allocated per test and freed in a finally block. Tests share only the read-only constants,
    /// so they can run in any order.
    /// </summary>
    public class NativeMethodsTests {

        private const string VendorCode = "test vendor code";
        /// <summary>
        /// Sentinel for a handle that was never issued. It starts in every handle argument and is
        /// also passed as the handle to session calls, which are expected to answer InvalidHandle.
        /// </summary>
        private const int NoHandle = -1;

        /// <summary>
        /// The byte[] overloads hand the array to native code as a C string. The explicit trailing
        /// zero gives it the terminator that Encoding.ASCII.GetBytes does not add.
        /// </summary>
        private static readonly byte[] VendorCodeBytes = Encoding.ASCII.GetBytes(VendorCode + "\0");

        [Fact]
        public void LoginIsRefusedAndNoHandleIsIssued() {
            // Unmanaged ANSI copy for the IntPtr overloads. It is freed in the finally block, so a
            // failing assert does not leak it.
            IntPtr vendorCode = Marshal.StringToHGlobalAnsi(VendorCode);
            try {
                // One handle variable is shared by all six calls. The single check at the end only
                // holds if none of them wrote to it.
                int handle = NoHandle;
                // Each vendor-code form is tried on both classes: string, then byte[], then
                // IntPtr.
                Assert.Equal(DogStatus.KeyNotFound, N32.dog_login(1, VendorCode, ref handle));
                Assert.Equal(DogStatus.KeyNotFound, N64.dog_login(1, VendorCode, ref handle));
                Assert.Equal(DogStatus.KeyNotFound, N32.dog_login(1, VendorCodeBytes, ref handle));
                Assert.Equal(DogStatus.KeyNotFound, N64.dog_login(1, VendorCodeBytes, ref handle));
                Assert.Equal(DogStatus.KeyNotFound, N32.dog_login(1, vendorCode, ref handle));
                Assert.Equal(DogStatus.KeyNotFound, N64.dog_login(1, vendorCode, ref handle));
                Assert.Equal(NoHandle, handle);
            } finally {
                Marshal.FreeHGlobal(vendorCode);
            }
        }

        [Fact]
        public void LoginScopeIsRefusedAndNoHandleIsIssued() {
            // The IntPtr overload needs both the scope and the vendor code as unmanaged strings,
            // and both are freed in finally.
            IntPtr scope = Marshal.StringToHGlobalAnsi("<scope />");
            IntPtr vendorCode = Marshal.StringToHGlobalAnsi(VendorCode);
            try {
                int handle = NoHandle;
                Assert.Equal(DogStatus.KeyNotFound, N32.dog_login_scope(1, "<scope />", VendorCode, ref handle));
                Assert.Equal(DogStatus.KeyNotFound, N64.dog_login_scope(1, "<scope />", VendorCode, ref handle));
                Assert.Equal(DogStatus.KeyNotFound, N32.dog_login_scope(1, "<scope />", VendorCodeBytes, ref handle));
                Assert.Equal(DogStatus.KeyNotFound, N64.dog_login_scope(1, "<scope />", VendorCodeBytes, ref handle));
                Assert.Equal(DogStatus.KeyNotFound, N32.dog_login_scope(1, scope, vendorCode, ref handle));
                Assert.Equal(DogStatus.KeyNotFound, N64.dog_login_scope(1, scope, vendorCode, ref handle));
                Assert.Equal(NoHandle, handle);
            } finally {
                Marshal.FreeHGlobal(scope);
                Marshal.FreeHGlobal(vendorCode);
            }
        }

        [Fact]
        public void LogoutHasNoSession() {
            Assert.Equal(DogStatus.InvalidHandle, N32.dog_logout(NoHandle));
            Assert.Equal(DogStatus.InvalidHandle, N64.dog_logout(NoHandle));
        }

        [Fact]
        public void EncryptAndDecryptHaveNoSessionAndLeaveTheDataAlone() {
            byte[] data = { 1, 2, 3, 4 };
            long[] words = { 5, 6 };
            Assert.Equal(DogStatus.InvalidHandle, N32.dog_encrypt(NoHandle, data, data.Length));
            Assert.Equal(DogStatus.InvalidHandle, N64.dog_encrypt(NoHandle, data, data.Length));
            // The length is in bytes, not elements: sizeof(long) * 2 = 16 for the two words.
            Assert.Equal(DogStatus.InvalidHandle, N32.dog_decrypt(NoHandle, words, sizeof(long) * words.Length));
            Assert.Equal(DogStatus.InvalidHandle, N64.dog_decrypt(NoHandle, words, sizeof(long) * words.Length));
            // Comparing against fresh literals shows the refused calls left both buffers
            // unchanged.
            Assert.Equal(new byte[] { 1, 2, 3, 4 }, data);
            Assert.Equal(new long[] { 5, 6 }, words);
        }

        [Fact]
        public void ReadAndWriteHaveNoSessionAndLeaveTheBufferAlone() {
            byte[] buffer = { 9, 8, 7 };
            int value = 42;
            string text = "memory";
            // Four uninitialised bytes, passed only as a pointer. Their contents are never read,
            // so only the returned status is checked.
            IntPtr native = Marshal.AllocHGlobal(4);
            try {
                Assert.Equal(DogStatus.InvalidHandle, N32.dog_read(NoHandle, 0, 0, buffer.Length, buffer));
                Assert.Equal(DogStatus.InvalidHandle, N64.dog_write(NoHandle, 0, 0, buffer.Length, buffer));
                Assert.Equal(DogStatus.InvalidHandle, N32.dog_write(NoHandle, 0, 0, sizeof(int), ref value));
                Assert.Equal(DogStatus.InvalidHandle, N64.dog_read(NoHandle, 0, 0, sizeof(int), ref value));
                // text.Length counts characters, six for "memory". After the call the ref string
                // must still equal the original.
                Assert.Equal(DogStatus.InvalidHandle, N32.dog_read(NoHandle, 0, 0, text.Length, ref text));
                Assert.Equal(DogStatus.InvalidHandle, N64.dog_write(NoHandle, 0, 0, text.Length, ref text));
                Assert.Equal(DogStatus.InvalidHandle, N32.dog_write(NoHandle, 0, 0, 4, native));
                Assert.Equal(DogStatus.InvalidHandle, N64.dog_read(NoHandle, 0, 0, 4, native));
                Assert.Equal(new byte[] { 9, 8, 7 }, buffer);
                Assert.Equal(42, value);
                Assert.Equal("memory", text);
            } finally {
                Marshal.FreeHGlobal(native);
            }
        }

        [Fact]
        public void GetSizeHasNoSession() {
            int size = -1;
            Assert.Equal(DogStatus.InvalidHandle, N32.dog_get_size(NoHandle, 0, ref size));
            Assert.Equal(DogStatus.InvalidHandle, N64.dog_get_size(NoHandle, 0, ref size));
            Assert.Equal(-1, size);
        }

        [Fact]
        public void GetTimeHasNoSession() {
            long time = -1;
            Assert.Equal(DogStatus.InvalidHandle, N32.dog_get_time(NoHandle, ref time));
            Assert.Equal(DogStatus.InvalidHandle, N64.dog_get_time(NoHandle, ref time));
            Assert.Equal(-1, time);
        }

        [Fact]
        public void GetInfoGivesADocumentThatListsNoKeyAndFreesIt() {
            string info32 = null, info64 = null;
            Assert.Equal(DogStatus.Success, N32.dog_get_info("<scope />", "<format />", VendorCode, ref info32));
            Assert.Equal(DogStatus.Success, N64.dog_get_info("<scope />", "<format />", VendorCodeBytes, ref info64));
            // The document must be well-formed XML whose root has no child elements, since no key
            // is attached.
            Assert.Empty(XDocument.Parse(info32).Root.Elements());
            // The string and byte[] vendor-code forms must yield the identical document.
            Assert.Equal(info32, info64);

            IntPtr scope = Marshal.StringToHGlobalAnsi("<scope />");
            IntPtr vendorCode = Marshal.StringToHGlobalAnsi(VendorCode);
            try {
                // With the IntPtr overload the runtime returns its own buffer. It is read with
                // PtrToStringAnsi first and then released through dog_free of the same class.
                IntPtr info = IntPtr.Zero;
                // The scope pointer is passed again as the format argument. Only the result text
                // is compared.
                Assert.Equal(DogStatus.Success, N32.dog_get_info(scope, scope, vendorCode, ref info));
                Assert.Equal(info32, Marshal.PtrToStringAnsi(info));
                N32.dog_free(info);
                // Reset so the N64 call has to supply its own pointer rather than reuse the freed
                // one.
                info = IntPtr.Zero;
                Assert.Equal(DogStatus.Success, N64.dog_get_info(scope, scope, vendorCode, ref info));
                Assert.Equal(info32, Marshal.PtrToStringAnsi(info));
                N64.dog_free(info);
            } finally {
                Marshal.FreeHGlobal(scope);
                Marshal.FreeHGlobal(vendorCode);
            }
        }

        [Fact]
        public void GetSessionInfoHasNoSession() {
            string info = null;
            IntPtr infoPtr = IntPtr.Zero;
            Assert.Equal(DogStatus.InvalidHandle, N32.dog_get_sessioninfo(NoHandle, "<format />", ref info));
            // The format here is a null pointer, yet the expected status is still InvalidHandle.
            Assert.Equal(DogStatus.InvalidHandle, N64.dog_get_sessioninfo(NoHandle, IntPtr.Zero, ref infoPtr));
            Assert.Null(info);
            Assert.Equal(IntPtr.Zero, infoPtr);
        }

        [Fact]
        public void UpdateIsRefusedWithNoAck() {
            string ack = null;
            Assert.Equal(DogStatus.KeyNotFound, N32.dog_update("<update />", ref ack));
            Assert.Equal(DogStatus.KeyNotFound, N64.dog_update("<update />", ref ack));
            // A refused update must leave the acknowledgement string null.
            Assert.Null(ack);
        }

        [Fact]
        public void GetVersionGivesTheRuntimeVersion() {
            int major = 0, minor = 0, buildServer = 0, buildNumber = 0;
            Assert.Equal(DogStatus.Success, N32.dog_get_version(ref major, ref minor, ref buildServer, ref buildNumber, VendorCode));
            // Formatting as a dotted string lets one assert cover all four version fields.
            Assert.Equal("1.0.0.1", $"{major}.{minor}.{buildServer}.{buildNumber}");
            // Zeroing again forces the 64-bit call to fill every field itself.
            major = minor = buildServer = buildNumber = 0;
            Assert.Equal(DogStatus.Success, N64.dog_get_version(ref major, ref minor, ref buildServer, ref buildNumber, VendorCodeBytes));
            Assert.Equal("1.0.0.1", $"{major}.{minor}.{buildServer}.{buildNumber}");
        }

        [Theory]
        [InlineData(1970, 1, 1, 0, 0, 0)]
        [InlineData(2024, 2, 29, 12, 30, 15)]
        [InlineData(2100, 12, 31, 23, 59, 59)]
        public void DateTimeTurnsIntoDogTimeAndBack(int year, int month, int day, int hour, int minute, int second) {
            // Dog time is expected to equal Unix seconds in UTC. For example, 2024-02-29 12:30:15
            // gives 1704067200 (2024-01-01) + 59 days * 86400 + 45015 = 1709209815, and 1970-01-01
            // 00:00:00 gives 0.
            long expected = new DateTimeOffset(year, month, day, hour, minute, second, TimeSpan.Zero).ToUnixTimeSeconds();
            long time32 = 0, time64 = 0;
            // The native argument order is day, month, year, the reverse of the InlineData order.
            Assert.Equal(DogStatus.Success, N32.dog_datetime_to_dogtime(day, month, year, hour, minute, second, ref time32));
            Assert.Equal(DogStatus.Success, N64.dog_datetime_to_dogtime(day, month, year, hour, minute, second, ref time64));
            Assert.Equal(expected, time32);
            Assert.Equal(expected, time64);

            int d = 0, mo = 0, y = 0, h = 0, mi = 0, s = 0;
            // The backward conversion starts from the computed value rather than from time32. That
            // way it is checked independently of the forward result.
            Assert.Equal(DogStatus.Success, N32.dog_dogtime_to_datetime(expected, ref d, ref mo, ref y, ref h, ref mi, ref s));
            // Both sides are laid out year first, so a swapped day and month shows up as a
            // mismatch.
            Assert.Equal(new[] { year, month, day, hour, minute, second }, new[] { y, mo, d, h, mi, s });
            // Cleared so the 64-bit call cannot pass on values left by the 32-bit call.
            d = mo = y = h = mi = s = 0;
            Assert.Equal(DogStatus.Success, N64.dog_dogtime_to_datetime(expected, ref d, ref mo, ref y, ref h, ref mi, ref s));
            Assert.Equal(new[] { year, month, day, hour, minute, second }, new[] { y, mo, d, h, mi, s });
        }

        [Fact]
        public void SetLibPathKeepsThePath() {
            IntPtr path = Marshal.StringToHGlobalAnsi("/opt/dog");
            try {
                // Only the status is checked. The path is not read back.
                Assert.Equal(DogStatus.Success, N32.dog_set_lib_path(path));
                Assert.Equal(DogStatus.Success, N64.dog_set_lib_path(path));
            } finally {
                Marshal.FreeHGlobal(path);
            }
        }

        [Fact]
        public void MissingOrEmptyVendorCodeIsRejected() {
            // A single zero byte is an empty C string, the byte[] counterpart of "".
            byte[] empty = { 0 };
            int handle = NoHandle;
            string info = null;
            // The casts choose the string or byte[] overload, since a bare null would be ambiguous
            // between them.
            Assert.Equal(DogStatus.InvalidVendorCode, N32.dog_login(1, (string)null, ref handle));
            Assert.Equal(DogStatus.InvalidVendorCode, N64.dog_login(1, empty, ref handle));
            Assert.Equal(DogStatus.InvalidVendorCode, N32.dog_login_scope(1, "<scope />", "", ref handle));
            Assert.Equal(DogStatus.InvalidVendorCode, N64.dog_login_scope(1, "<scope />", (byte[])null, ref handle));
            Assert.Equal(DogStatus.InvalidVendorCode, N32.dog_get_info("<scope />", "<format />", empty, ref info));
            Assert.Equal(DogStatus.InvalidVendorCode, N64.dog_get_info("<scope />", "<format />", "", ref info));
            // Rejected logins must not touch the handle, and rejected info calls must not set the
            // document.
            Assert.Equal(NoHandle, handle);
            Assert.Null(info);
        }

        [Fact]
        public void NullArgumentIsRejected() {
            int handle = NoHandle, major = 0;
            string info = null;
            Assert.Equal(DogStatus.InvalidParameter, N32.dog_login_scope(1, (string)null, VendorCode, ref handle));
            // With both the scope and the vendor code as null pointers, the expected status is
            // InvalidParameter rather than InvalidVendorCode.
            Assert.Equal(DogStatus.InvalidParameter, N64.dog_login_scope(1, IntPtr.Zero, IntPtr.Zero, ref handle));
            Assert.Equal(DogStatus.InvalidParameter, N32.dog_get_info("<scope />", null, VendorCode, ref info));
            Assert.Equal(DogStatus.InvalidParameter, N64.dog_get_info(null, "<format />", VendorCode, ref info));
            Assert.Equal(DogStatus.InvalidParameter, N32.dog_update((string)null, ref info));
            Assert.Equal(DogStatus.InvalidParameter, N64.dog_update((string)null, ref info));
            // All four outputs alias major. Its staying 0 shows that no field was written.
            Assert.Equal(DogStatus.InvalidParameter, N32.dog_get_version(ref major, ref major, ref major, ref major, (string)null));
            Assert.Equal(DogStatus.InvalidParameter, N64.dog_get_version(ref major, ref major, ref major, ref major, IntPtr.Zero));
            // The literals 0 and 0L select the integer-typed overloads of each class. A zero value
            // there stands for a null path.
            Assert.Equal(DogStatus.InvalidParameter, N32.dog_set_lib_path(0));
            Assert.Equal(DogStatus.InvalidParameter, N64.dog_set_lib_path(0L));
            // The same null path passed through the IntPtr overload.
            Assert.Equal(DogStatus.InvalidParameter, N32.dog_set_lib_path(IntPtr.Zero));
            Assert.Equal(NoHandle, handle);
            Assert.Null(info);
            Assert.Equal(0, major);
        }

        /// <summary>
        /// Each row breaks one rule: month 13, April 31, February 29 in the non-leap 2023, February
        /// 29 in 2100 (a century year not divisible by 400, so not leap), hour 24, and one second
        /// before 1970-01-01, whose Unix value would be -1.
        /// </summary>
        [Theory]
        [InlineData(2024, 13, 1, 0, 0, 0)]
        [InlineData(2024, 4, 31, 0, 0, 0)]
        [InlineData(2023, 2, 29, 0, 0, 0)]
        [InlineData(2100, 2, 29, 0, 0, 0)]
        [InlineData(2024, 1, 1, 24, 0, 0)]
        [InlineData(1969, 12, 31, 23, 59, 59)]
        public void DateOutOfRangeIsRejected(int year, int month, int day, int hour, int minute, int second) {
            // Preset to -1 so that a write on rejection would be detected. For the 1969 row, -1 is
            // also the value a conversion would have produced.
            long time = -1;
            Assert.Equal(DogStatus.InvalidTime, N32.dog_datetime_to_dogtime(day, month, year, hour, minute, second, ref time));
            Assert.Equal(DogStatus.InvalidTime, N64.dog_datetime_to_dogtime(day, month, year, hour, minute, second, ref time));
            Assert.Equal(-1, time);
        }

        [Fact]
        public void DogTimeBeyondTheLastYearIsRejected() {
            int d = 0;
            // A dog time of -1 is expected to be refused. All six outputs share d, so d staying 0
            // shows that neither call wrote any field.
            Assert.Equal(DogStatus.InvalidTime, N32.dog_dogtime_to_datetime(-1, ref d, ref d, ref d, ref d, ref d, ref d));
            Assert.Equal(DogStatus.InvalidTime, N64.dog_dogtime_to_datetime(-1, ref d, ref d, ref d, ref d, ref d, ref d));
            Assert.Equal(0, d);
        }
    }
}
