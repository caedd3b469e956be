/*
 * Stand-in for the dongle's native runtime (api_dsp_windows.dll, api_dsp_windows_x64.dll): a
 * runtime with no key attached. It holds no key, so every login is refused and no handle is ever
 * issued; the calls that need a session give DOG_INVALID_HANDLE and touch nothing. The info,
 * version, date conversion and library path calls work for real. The real runtime replaces it.
 * The status numbers are those of src/DogStatus.cs.
 */
#include <stdlib.h>
#include <string.h>

typedef int dog_status;

enum {
    DOG_SUCCESS = 0,
    DOG_INVALID_PARAMETER = 1,
    DOG_INVALID_VENDOR_CODE = 2,
    DOG_KEY_NOT_FOUND = 3,
    DOG_INVALID_HANDLE = 4,
    DOG_INVALID_TIME = 5
};

static const char info_document[] =
    "<?xml version=\"1.0\" encoding=\"UTF-8\" ?>\n<dog_info>\n</dog_info>\n";

static char *lib_path;

static int vendor_code_missing(const char *vendor_code)
{
    return vendor_code == NULL || vendor_code[0] == '\0';
}

dog_status dog_login_scope(int feature_id, const char *scope, const char *vendor_code, int *handle_ptr)
{
    (void)feature_id;
    if (scope == NULL || handle_ptr == NULL)
        return DOG_INVALID_PARAMETER;
    if (vendor_code_missing(vendor_code))
        return DOG_INVALID_VENDOR_CODE;
    return DOG_KEY_NOT_FOUND;
}

dog_status dog_login(int feature_id, const char *vendor_code, int *handle_ptr)
{
    return dog_login_scope(feature_id, "", vendor_code, handle_ptr);
}

dog_status dog_logout(int handle)
{
    (void)handle;
    return DOG_INVALID_HANDLE;
}

dog_status dog_encrypt(int handle, unsigned char *data, unsigned int length)
{
    (void)handle; (void)data; (void)length;
    return DOG_INVALID_HANDLE;
}

dog_status dog_decrypt(int handle, unsigned char *data, unsigned int length)
{
    return dog_encrypt(handle, data, length);
}

dog_status dog_read(int handle, int fileid, unsigned int offset, unsigned int length, unsigned char *buffer_ptr)
{
    (void)handle; (void)fileid; (void)offset; (void)length; (void)buffer_ptr;
    return DOG_INVALID_HANDLE;
}

dog_status dog_write(int handle, int fileid, unsigned int offset, unsigned int length, unsigned char *buffer_ptr)
{
    return dog_read(handle, fileid, offset, length, buffer_ptr);
}

dog_status dog_get_size(int handle, int fileid, unsigned int *size_ptr)
{
    (void)handle; (void)fileid; (void)size_ptr;
    return DOG_INVALID_HANDLE;
}

dog_status dog_get_time(int handle, unsigned long long *time_ptr)
{
    (void)handle; (void)time_ptr;
    return DOG_INVALID_HANDLE;
}

dog_status dog_get_sessioninfo(int handle, const char *format, char **info_ptr)
{
    (void)handle; (void)format; (void)info_ptr;
    return DOG_INVALID_HANDLE;
}

dog_status dog_get_info(const char *scope, const char *format, const char *vendor_code, char **info_ptr)
{
    if (scope == NULL || format == NULL || vendor_code == NULL || info_ptr == NULL)
        return DOG_INVALID_PARAMETER;
    if (vendor_code_missing(vendor_code))
        return DOG_INVALID_VENDOR_CODE;
    *info_ptr = strdup(info_document);
    return DOG_SUCCESS;
}

void dog_free(void *info_ptr)
{
    free(info_ptr);
}

dog_status dog_update(const char *update_data, char **ack_data_ptr)
{
    if (update_data == NULL || ack_data_ptr == NULL)
        return DOG_INVALID_PARAMETER;
    return DOG_KEY_NOT_FOUND;
}

dog_status dog_get_version(unsigned short *major_version_ptr, unsigned short *minor_version_ptr, unsigned short *build_server_ptr, unsigned short *build_number_ptr, const char *vendor_code)
{
    if (major_version_ptr == NULL || minor_version_ptr == NULL || build_server_ptr == NULL
            || build_number_ptr == NULL || vendor_code == NULL)
        return DOG_INVALID_PARAMETER;
    *major_version_ptr = 1;
    *minor_version_ptr = 0;
    *build_server_ptr = 0;
    *build_number_ptr = 1;
    return DOG_SUCCESS;
}

static int is_leap_year(unsigned int year)
{
    return (year % 4 == 0 && year % 100 != 0) || year % 400 == 0;
}

static unsigned int days_in_month(unsigned int month, unsigned int year)
{
    static const unsigned char days[] = { 31, 28, 31, 30, 31, 30, 31, 31, 30, 31, 30, 31 };
    return days[month - 1] + (month == 2 && is_leap_year(year));
}

dog_status dog_datetime_to_dogtime(unsigned short day, unsigned short month, unsigned short year, unsigned short hour, unsigned short minute, unsigned short second, unsigned long long *time_ptr)
{
    unsigned long long days = 0;
    unsigned int y, m;

    if (time_ptr == NULL)
        return DOG_INVALID_PARAMETER;
    if (year < 1970 || month < 1 || month > 12 || day < 1 || day > days_in_month(month, year)
            || hour > 23 || minute > 59 || second > 59)
        return DOG_INVALID_TIME;
    for (y = 1970; y < year; y++)
        days += 365 + is_leap_year(y);
    for (m = 1; m < month; m++)
        days += days_in_month(m, year);
    days += day - 1;
    *time_ptr = ((days * 24 + hour) * 60 + minute) * 60 + second;
    return DOG_SUCCESS;
}

dog_status dog_dogtime_to_datetime(unsigned long long time, unsigned short *day_ptr, unsigned short *month_ptr, unsigned short *year_ptr, unsigned short *hour_ptr, unsigned short *minute_ptr, unsigned short *second_ptr)
{
    unsigned long long days = time / 86400;
    unsigned int year = 1970, month = 1;

    if (day_ptr == NULL || month_ptr == NULL || year_ptr == NULL || hour_ptr == NULL
            || minute_ptr == NULL || second_ptr == NULL)
        return DOG_INVALID_PARAMETER;
    while (year <= 65535 && days >= 365u + is_leap_year(year))
        days -= 365 + is_leap_year(year++);
    if (year > 65535)
        return DOG_INVALID_TIME;
    while (days >= days_in_month(month, year))
        days -= days_in_month(month++, year);
    *day_ptr = (unsigned short)(days + 1);
    *month_ptr = (unsigned short)month;
    *year_ptr = (unsigned short)year;
    *hour_ptr = (unsigned short)(time / 3600 % 24);
    *minute_ptr = (unsigned short)(time / 60 % 60);
    *second_ptr = (unsigned short)(time % 60);
    return DOG_SUCCESS;
}

dog_status dog_set_lib_path(const char *path)
{
    if (path == NULL)
        return DOG_INVALID_PARAMETER;
    free(lib_path);
    lib_path = strdup(path);
    return DOG_SUCCESS;
}
