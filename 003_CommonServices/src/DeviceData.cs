/*
 * Meter identity taken from a device reply. IsSameDevice matches on model and serial number using
 * ordinal, case-sensitive comparison, ignores the software revision, and returns false for null.
 */
namespace Common.Services
{
    public class DeviceData : DeviceResponse
    {
        public string MeterModel;
        public string SerialNo;
        public string SoftwareRevision;

        public bool IsSameDevice(DeviceData meter)
        {
            if (meter == null)
            {
                return false;
            }

            return meter.MeterModel == this.MeterModel && meter.SerialNo == this.SerialNo;
        }
    }

}
