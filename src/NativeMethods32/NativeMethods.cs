/*
 * Declares platform-invoke entry points into the 32-bit native library api_dsp_windows.dll, and
 * every call except dog_free returns a DogStatus code. A session begins with dog_login or
 * dog_login_scope, which writes a handle through its ref int. That handle is then passed as the
 * first argument to the encrypt, decrypt, read, write, size, time and session-info calls, and last
 * of all to dog_logout. Most native functions have several overloads that differ only in how one
 * argument is marshalled: a string or byte[] vendor code, typed arrays or single ref values for
 * data, or raw IntPtr buffers that the caller allocates and fills.
 */
using System;
using System.Runtime.InteropServices;

namespace SuperDog.Internal.NativeMethods32
{
    /// <summary>
    /// No CharSet is set, so each string argument is passed as a null-terminated ANSI char*.
    /// Because the encrypt and decrypt arrays are marked [In, Out], the native result lands back in
    /// the same managed array. A ref scalar in dog_read or dog_write passes the address of that one
    /// value only, so the native side has no room beyond it. A bool is sent as a single byte to
    /// match dog_bool. The IntPtr forms of dog_get_info, dog_get_sessioninfo and dog_update return
    /// the raw native pointer, which is what dog_free takes. The int overload of dog_set_lib_path
    /// passes a 32-bit value where the path pointer goes.
    /// </summary>
    internal static class NativeMethods {

        // dog_status dog_login(int feature_id, const char *vendor_code, int *handle_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_login
        (
            int feature_id,
            string vendor_code,
            ref int handle
            );

        // dog_status dog_login(int feature_id, const char *vendor_code, int *handle_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_login
        (
            int feature_id,
            byte[] vendor_code,
            ref int handle
            );

        // dog_status dog_login_scope(int feature_id, const char *scope, const char *vendor_code, int *handle_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_login_scope
        (
            int feature_id,
            string scope,
            string vendor_code,
            ref int handle
            );

        // dog_status dog_login_scope(int feature_id, const char *scope, const char *vendor_code, int *handle_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_login_scope
        (
            int feature_id,
            string scope,
            byte[] vendor_code,
            ref int handle
            );

        // dog_status dog_logout(int handle)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_logout
        (
            int handle
            );

        // dog_status dog_encrypt(int handle, unsigned char *data, unsigned int length)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_encrypt
        (
            int handle,
            [In, Out] byte[] data,
            int length
            );

        // dog_status dog_encrypt(int handle, double *data, unsigned int length)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_encrypt
        (
            int handle,
            [In, Out] double[] data,
            int length
            );

        // dog_status dog_encrypt(int handle, short *data, unsigned int length)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_encrypt
        (
            int handle,
            [In, Out] short[] data,
            int length
            );

        // dog_status dog_encrypt(int handle, int *data, unsigned int length)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_encrypt
        (
            int handle,
            [In, Out] int[] data,
            int length
            );

        // dog_status dog_encrypt(int handle, long long *data, unsigned int length)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_encrypt
        (
            int handle,
            [In, Out] long[] data,
            int length
            );

        // dog_status dog_encrypt(int handle, float *data, unsigned int length)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_encrypt
        (
            int handle,
            [In, Out] float[] data,
            int length
            );

        // dog_status dog_decrypt(int handle, unsigned char *data, unsigned int length)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_decrypt
        (
            int handle,
            [In, Out] byte[] data,
            int length
            );

        // dog_status dog_decrypt(int handle, double *data, unsigned int length)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_decrypt
        (
            int handle,
            [In, Out] double[] data,
            int length
            );

        // dog_status dog_decrypt(int handle, short *data, unsigned int length)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_decrypt
        (
            int handle,
            [In, Out] short[] data,
            int length
            );

        // dog_status dog_decrypt(int handle, int *data, unsigned int length)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_decrypt
        (
            int handle,
            [In, Out] int[] data,
            int length
            );

        // dog_status dog_decrypt(int handle, long long *data, unsigned int length)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_decrypt
        (
            int handle,
            [In, Out] long[] data,
            int length
            );

        // dog_status dog_decrypt(int handle, float *data, unsigned int length)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_decrypt
        (
            int handle,
            [In, Out] float[] data,
            int length
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, unsigned char *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            [Out] byte[] buffer
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, dog_bool *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            [MarshalAs(UnmanagedType.U1)] ref bool buffer
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, unsigned char *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref byte buffer
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, char *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref char buffer
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, double *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref double buffer
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, short *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref short buffer
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, int *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref int buffer
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, long long *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref long buffer
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, unsigned short *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref ushort buffer
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, unsigned int *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref uint buffer
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, unsigned long long *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref ulong buffer
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, float *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref float buffer
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, char **buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref string buffer
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, unsigned char *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            byte[] buffer
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, dog_bool *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            [MarshalAs(UnmanagedType.U1)] ref bool buffer
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, unsigned char *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref byte buffer
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, char *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref char buffer
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, double *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref double buffer
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, short *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref short buffer
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, int *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref int buffer
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, long long *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref long buffer
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, unsigned short *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref ushort buffer
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, unsigned int *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref uint buffer
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, unsigned long long *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref ulong buffer
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, float *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref float buffer
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, char **buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref string buffer
            );

        // dog_status dog_get_size(int handle, int fileid, unsigned int *size_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_get_size
        (
            int handle,
            int fileid,
            ref int size
            );

        // dog_status dog_get_time(int handle, unsigned long long *time_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_get_time
        (
            int handle,
            ref long time
            );

        // dog_status dog_get_info(const char *scope, const char *format, const char *vendor_code, char **info_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_get_info
        (
            string scope,
            string format,
            string vendor_code,
            ref string info
            );

        // dog_status dog_get_info(const char *scope, const char *format, const char *vendor_code, char **info_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_get_info
        (
            string scope,
            string format,
            byte[] vendor_code,
            ref string info
            );

        // dog_status dog_get_sessioninfo(int handle, const char *format, char **info_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_get_sessioninfo
        (
            int handle,
            string format,
            ref string info
            );

        // void dog_free(void *info_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern void dog_free
        (
            IntPtr info
            );

        // dog_status dog_update(const char *update_data, char **ack_data_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_update
        (
            string update_data,
            ref string ack_data
            );

        // dog_status dog_get_version(unsigned short *major_version_ptr, unsigned short *minor_version_ptr, unsigned short *build_server_ptr, unsigned short *build_number_ptr, const char *vendor_code)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_get_version
        (
            ref int major_version,
            ref int minor_version,
            ref int build_server,
            ref int build_number,
            string vendor_code
            );

        // dog_status dog_get_version(unsigned short *major_version_ptr, unsigned short *minor_version_ptr, unsigned short *build_server_ptr, unsigned short *build_number_ptr, const char *vendor_code)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_get_version
        (
            ref int major_version,
            ref int minor_version,
            ref int build_server,
            ref int build_number,
            byte[] vendor_code
            );

        // dog_status dog_datetime_to_dogtime(unsigned short day, unsigned short month, unsigned short year, unsigned short hour, unsigned short minute, unsigned short second, unsigned long long *time_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_datetime_to_dogtime
        (
            int day,
            int month,
            int year,
            int hour,
            int minute,
            int second,
            ref long time
            );

        // dog_status dog_dogtime_to_datetime(unsigned long long time, unsigned short *day_ptr, unsigned short *month_ptr, unsigned short *year_ptr, unsigned short *hour_ptr, unsigned short *minute_ptr, unsigned short *second_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_dogtime_to_datetime
        (
            long time,
            ref int day,
            ref int month,
            ref int year,
            ref int hour,
            ref int minute,
            ref int second
            );

        // dog_status dog_login(int feature_id, const char *vendor_code, int *handle_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_login
        (
            int feature_id,
            IntPtr vendor_code, // Buffer for: const char *vendor_code
            ref int handle
            );

        // dog_status dog_login_scope(int feature_id, const char *scope, const char *vendor_code, int *handle_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_login_scope
        (
            int feature_id,
            IntPtr scope, // Buffer for: const char *scope
            IntPtr vendor_code, // Buffer for: const char *vendor_code
            ref int handle
            );

        // dog_status dog_encrypt(int handle, unsigned char *data, unsigned int length)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_encrypt
        (
            int handle,
            [In, Out] IntPtr data, // Buffer for: unsigned char *data
            int length
            );

        // dog_status dog_decrypt(int handle, unsigned char *data, unsigned int length)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_decrypt
        (
            int handle,
            [In, Out] IntPtr data, // Buffer for: unsigned char *data
            int length
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, unsigned char *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref IntPtr buffer // Buffer for: unsigned char *buffer_ptr
            );

        // dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, unsigned char *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_read
        (
            int handle,
            int fileid,
            int offset,
            int length,
            IntPtr buffer // Buffer for: unsigned char *buffer_ptr
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, unsigned char *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            ref IntPtr buffer // Buffer for: unsigned char *buffer_ptr
            );

        // dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, unsigned char *buffer_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_write
        (
            int handle,
            int fileid,
            int offset,
            int length,
            IntPtr buffer // Buffer for: unsigned char *buffer_ptr
            );

        // dog_status dog_get_info(const char *scope, const char *format, const char *vendor_code, char **info_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_get_info
        (
            IntPtr scope, // Buffer for: const char *scope
            IntPtr format, // Buffer for: const char *format
            IntPtr vendor_code, // Buffer for: const char *vendor_code
            ref IntPtr info // Buffer for: char **info_ptr
            );

        // dog_status dog_get_sessioninfo(int handle, const char *format, char **info_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_get_sessioninfo
        (
            int handle,
            IntPtr format, // Buffer for: const char *format
            ref IntPtr info // Buffer for: char **info_ptr
            );

        // dog_status dog_update(const char *update_data, char **ack_data_ptr)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_update
        (
            IntPtr update_data, // Buffer for: const char *update_data
            ref IntPtr ack_data // Buffer for: char **ack_data_ptr
            );

        // dog_status dog_get_version(unsigned short *major_version_ptr, unsigned short *minor_version_ptr, unsigned short *build_server_ptr, unsigned short *build_number_ptr, const char *vendor_code)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_get_version
        (
            ref int major_version,
            ref int minor_version,
            ref int build_server,
            ref int build_number,
            IntPtr vendor_code // Buffer for: const char *vendor_code
            );

        // dog_status dog_set_lib_path(const char *path)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_set_lib_path
        (
            IntPtr path // Buffer for: const char *path
            );

        // dog_status dog_set_lib_path(const char *path)
        [DllImport("api_dsp_windows.dll")]
        public static extern DogStatus dog_set_lib_path
        (
            int path
            );
    }
}
