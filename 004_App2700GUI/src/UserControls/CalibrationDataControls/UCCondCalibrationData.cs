/*
 * Fills a read-only panel from the CondCalibrationData held in the inherited CalibrationData
 * property, showing date, cell constant and point count, plus one row per conductivity value and
 * per cal factor. SetCalibrationData overwrites the text boxes and rebuilds both list boxes, and
 * ResetCalData empties them all again.
 */
using App2700.GUI.UserControls.CalibrationDataControls;
using Common.Services.Data;
using System.Windows.Forms;

namespace App2700.GUI.UserControls.CalibrationDataControls
{
    public partial class UCCondCalibrationData : UCCalibrationDataDisplayControl
    {
        public UCCondCalibrationData()
        {
            InitializeComponent();
        }

        protected override void SetCalibrationData()
        {
            CondCalibrationData calData = CalibrationData as CondCalibrationData;
            // Null or any other calibration data type leaves whatever is on screen untouched.
            if (calData != null)
            {
                textBoxCalDateTime.Text = calData.CalDateTime;
                textBoxCellConstant.Text = calData.CellConstant;
                textBoxNoOfCalDonePoints.Text = calData.NoOfCalDonePoints.ToString();
                string strCalCondData;
                int iIndex = 0;
                // Clearing first stops rows from an earlier fill from piling up under the new
                // ones.
                listBoxCalCondValues.Items.Clear();

                foreach (string calCondValue in calData.CalCondValues)
                {
                    // Each value is paired with the CalRange entry at the same position, so a
                    // range of 1 with value 12.5 gives the row "R1 :  12.5".
                    strCalCondData = "R" + calData.CalRange[iIndex] + " :  " + calCondValue;
                    listBoxCalCondValues.Items.Add(strCalCondData);
                    iIndex++;
                }
                // Restarting at zero makes the factor rows pair with the ranges from the first
                // entry, just as the conductivity rows do.
                iIndex = 0;
                listBoxCalFactorValues.Items.Clear();
                foreach (string calFactor in calData.CalFactorValues)
                {
                    strCalCondData = "R" + calData.CalRange[iIndex] + " :  " + calFactor;
                    listBoxCalFactorValues.Items.Add(strCalCondData);
                    iIndex++;
                }
            }

        }
        public override void ResetCalData()
        {
            textBoxCalDateTime.Clear();
            textBoxCellConstant.Clear();
            textBoxNoOfCalDonePoints.Clear();
            listBoxCalCondValues.Items.Clear();
            listBoxCalFactorValues.Items.Clear();
        }
    }
}
