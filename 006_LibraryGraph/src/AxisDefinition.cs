/*
 * Holds one graph axis's settings as public fields: its value range, candidate tick intervals,
 * unit, number format and measurement mode, all set by the constructor.
 */
namespace Library.Graph
{
    using Common.Services ;

    public class AxisDefinition
    {
        #region Constructor
        public AxisDefinition(float startValue,float endValue,float[] intervals,Unit measurementUnit,string numberFormat,MeasurementMode mode)
        {
            StartValue=startValue;
            EndValue=endValue;
            Intervals =intervals;
            MeasurementUnit =measurementUnit;
            ScaleNumberFormat =numberFormat ;
            Mode=mode;

        }
        #endregion

		/// <summary>
		/// This field, Step and the two pixel-scale fields are not set by the constructor and stay
		/// zero until something assigns them.
		/// </summary>
		public int NoOfDivisions;  
        
		public float StartValue;
        
		public float Step;
        
		public float EndValue;
        
		public float[] Intervals;
        
		public float PixelsPerUnit;
        
		public float PixelsPerDivision;
        
		public Unit MeasurementUnit;
        
		public string ScaleNumberFormat;
        
		public MeasurementMode Mode ;
    }
}
