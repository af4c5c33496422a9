/*
 * Fills a read-only panel from the ResistivityCalibrationData held in the inherited
 * CalibrationData property, showing date, cell constant and point count, plus one row per
 * resistivity value and per cal factor. Both lists label their rows from the same CalRange
 * sequence, and ResetCalData empties every field again.
 */
using App2700.GUI.UserControls.CalibrationDataControls;
using Common.Services.Data;
using System.Windows.Forms;

namespace App2700.GUI.UserControls.CalibrationDataControls
{
    public partial class UCResistivityCalibrationData : UCCalibrationDataDisplayControl
    {
        public UCResistivityCalibrationData()
        {
            InitializeComponent();
        }

        protected override void SetCalibrationData()
        {
            ResistivityCalibrationData calData = CalibrationData as ResistivityCalibrationData;
            // Null or any other calibration data type leaves the current display as it is.
            if (calData != null)
            {
                textBoxCalDateTime.Text = calData.CalDateTime;
                textBoxCellConstant.Text = calData.CellConstant;
                textBoxNoOfCalDonePoints.Text = calData.NoOfCalDonePoints.ToString();
                string strCalResData;
                int iIndex = 0;
                // Clearing first keeps rows from an earlier fill out of the new list.
                listBoxResistivityValues.Items.Clear();

                foreach (string calCondValue in calData.CalResistivityValues)
                {


                    // The value at position n is labelled with CalRange[n], so a range of 2 with
                    // value 18.2 becomes "R2 :  18.2".
                    strCalResData = "R" + calData.CalRange[iIndex] + " :  " + calCondValue;
                    listBoxResistivityValues.Items.Add(strCalResData);


                    iIndex++;
                }

                // Reset so the factor rows are labelled from the first range onward, matching the
                // resistivity rows.
                iIndex = 0;
                listBoxCalFactorValues.Items.Clear();
                foreach (string calFactor in calData.CalFactorValues)
                {
                    strCalResData = "R" + calData.CalRange[iIndex] + " :  " + calFactor;
                    listBoxCalFactorValues.Items.Add(strCalResData);
                    iIndex++;
                }
            }

        }
        /// <summary>
        /// Clears both text boxes and lists so no values from earlier data stay on screen.
        /// </summary>
        public override void ResetCalData()
        {
            textBoxCalDateTime.Clear();
            textBoxCellConstant.Clear();
            textBoxNoOfCalDonePoints.Clear();
            listBoxResistivityValues.Items.Clear();
            listBoxCalFactorValues.Items.Clear();
        }
    }
}
