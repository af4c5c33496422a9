using System.Windows.Forms;
using Common.Services;

namespace App2700.GUI.UserControls.CalibrationDataControls
{
    /// <summary>
    /// Base of the controls that show one kind of calibration record.
    /// </summary>
    public class UCCalibrationDataDisplayControl : UserControl
    {
        private CalibrationData calibrationData;

        /// <summary>
        /// Setting the record shows it.
        /// </summary>
        public CalibrationData CalibrationData
        {
            get { return calibrationData; }
            set
            {
                calibrationData = value;
                SetCalibrationData();
            }
        }

        protected virtual void SetCalibrationData()
        {
        }

        public virtual void ResetCalData()
        {
        }
    }
}
