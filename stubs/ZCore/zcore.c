/*
 * Stand-in for ZCore.dll, the handheld's native device library, which is not available here.
 * It exports the entry points that QUADATIA.CoordLib/src/ZCore.cs and myZCore.cs import, so
 * their own code runs under Mono on Linux. Mono finds it for DllImport("ZCore.dll") as libZCore.so.
 * Build: gcc -shared -fPIC -o libZCore.so zcore.c  (stubs/Stubs.csproj does this and copies it out)
 *
 * - The device id comes from the environment variable ZCORE_DEVICE_ID, default "00000000".
 * - The Bluetooth, Wi-Fi and GPRS power switches only keep their state (off at start).
 * - Registration and expiry are a licence check: always not registered, expired, refused.
 * - CheckType does not know the model (returns 0); GetLibraryGrade gives grade 0.
 */
#include <stdlib.h>
#include <string.h>

static int bt_power, wifi_power, gprs_power;

int Initialize(void) { return 1; }

/* Writes the id as NUL-terminated ASCII into pstring, at most maxstrlen bytes in all. */
int GetDisplayDeviceIdString(unsigned char *pstring, int maxstrlen)
{
    const char *id = getenv("ZCORE_DEVICE_ID");
    int n;
    if (id == NULL || id[0] == '\0')
        id = "00000000";
    n = (int)strlen(id);
    if (n > maxstrlen - 1)
        n = maxstrlen - 1;
    if (n < 0)
        return 0;
    memcpy(pstring, id, n);
    pstring[n] = 0;
    return n;
}

int CheckType(unsigned char *p10) { return 0; }

int GetLibraryGrade(unsigned char *p10) { *p10 = 0; return 0; }

/* Licence: never registered, always expired, every key refused. */
int CheckRegisterStatus(int *year, int *month, int *day) { *year = *month = *day = 0; return 0; }
int IsExpired(int year, int month, int day) { return 1; }
int Register(unsigned char *pstring) { return 0; }
int RegisterUserLimit(unsigned char *pstring) { return 0; }

int OpenBT(void) { bt_power = 1; return 1; }
int CloseBT(void) { bt_power = 0; return 1; }
int ResetBT(void) { bt_power = 1; return 1; }
int GetBTPowerState(void) { return bt_power; }
int GetA8BluetoothPower(void) { return bt_power; }
void SetA8BluetoothPower(int IsOn) { bt_power = IsOn != 0; }

int OpenWifi(void) { wifi_power = 1; return 1; }
int CloseWifi(void) { wifi_power = 0; return 1; }
int GetWifiPowerState(void) { return wifi_power; }
int GetA8WifiPower(void) { return wifi_power; }
void SetA8WifiPower(int IsOn) { wifi_power = IsOn != 0; }

int OpenGprs(void) { gprs_power = 1; return 1; }
int CloseGprs(void) { gprs_power = 0; return 1; }
int GetGPRSPowerState(void) { return gprs_power; }
/* On line when the GPRS power is on. */
int CheckOnLine(void) { return gprs_power; }
