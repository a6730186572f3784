/*
 * Checks that the device ID equals ZCORE_DEVICE_ID, or the default when that is unset, and that
 * both wrappers report it. It also checks that the Bluetooth and Wi-Fi power calls change the
 * reported power state, and that the registration calls return the expected codes.
 */
using System;
using QUADATIA.CoordLib;
using Xunit;

// ZCore and myZCore pass their calls on to ZCore.dll, here the stand-in stubs/ZCore (libZCore.so).
public class ZCoreTests
{
    [Fact]
    public void DeviceIdPowerAndRegistration()
    {
        string id = Environment.GetEnvironmentVariable("ZCORE_DEVICE_ID");
        Assert.Equal(string.IsNullOrEmpty(id) ? "00000000" : id, ZCore.Instance.ID);
        Assert.Equal(ZCore.Instance.ID, myZCore.Instance.DeviceId);
        Assert.Equal(myZCore.QType.Unknow, myZCore.Instance.QSeriesType);

        // Powering Bluetooth off first means the later true result can only come from ResetBT.
        myZCore.CloseBT();
        Assert.False(myZCore.GetBTPowerState());
        myZCore.ResetBT();
        Assert.True(myZCore.GetBTPowerState());
        ZCore.SetA8WifiPower(true);
        Assert.True(myZCore.GetWifiPowerState());

        int year = 0, month = 0, day = 0;
        Assert.Equal(0, ZCore.CheckRegisterStatus(ref year, ref month, ref day));
        Assert.Equal(1, ZCore.IsExpired(2099, 12, 31));
        Assert.Equal(0, myZCore.Register(new byte[] { 0 }));
    }
}
