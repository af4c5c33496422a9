/*
 * Holds the pens and brushes for drawing scales, units, grid and cursor info, plus default scale
 * sizes and an X scale name. The Color properties are write-only: each setter builds a new
 * SolidBrush, and for the scales and grid also a Pen, from the color and stores them in public
 * fields. The constructor sets all six colors, so every pen and brush field is non-null once it
 * returns.
 */
namespace Library.Graph
{
    using System.Drawing;
    using Common.Services;
    
   
        public class GraphDefinition
        {
            #region Constructor
            
            public GraphDefinition()
            {
                XScaleColor = Color.DarkBlue;
                Y1ScaleColor = Color.Blue;
                Y2ScaleColor = Color.Purple ;
                UnitColor = Color.DarkBlue;
                CursorInfoColor = Color.White;
                GridColor= Color.Black ;
            }
            #endregion

            #region Property

            public Color XScaleColor{
                // Setting a color again replaces both objects with new ones; there is no getter,
                // so the color itself is not kept anywhere.
                set
                {
                    XScalePen =new Pen(value,2.0f);
                    XScaleBrush =new SolidBrush(value);
                }
            }

            public Color Y1ScaleColor{
                set{
                    Y1ScalePen =new Pen(value,2.0f);
                    Y1ScaleBrush =new SolidBrush(value);
                }
            }

            public Color Y2ScaleColor{
                set{
                    Y2ScalePen =new Pen(value,2.0f);
                    Y2ScaleBrush =new SolidBrush(value);
                }
            }

            public Color UnitColor{
                set
                {
                    UnitBrush =new SolidBrush (value);
                }
            }

            public Color GridColor{
                set
                {
                    // Grid pen and brush get alpha 75 of 255, so the grid is drawn partly
                    // transparent; the pen keeps the default width rather than the 2.0 of the
                    // scales.
                    GridPen =new Pen(Color.FromArgb(75,value));
                    GridBrush =new SolidBrush(Color.FromArgb(75,value)) ;
                }
            }

            public Color CursorInfoColor{
                set
                {
                    // Alpha 150 leaves the cursor info brush partly transparent but more opaque
                    // than the grid's 75.
                    CursorInfoBrush=new SolidBrush (Color.FromArgb(150,value));
                }
            }
            #endregion
            
            public string XScaleName="Time";
            public int XScaleHeight=30;
            public int Y1ScaleWidth=70;
            public int Y2ScaleWidth=70;
            
			public Brush UnitBrush;
            
			public Brush XScaleBrush;
			
          	public Brush Y1ScaleBrush;
			
          	public Brush Y2ScaleBrush;
			
          	public Brush CursorInfoBrush;
			
          	public Brush GridBrush;
			
          	public Pen GridPen;
			
          	public Pen XScalePen;
			
          	public Pen Y1ScalePen;
			
          	public Pen Y2ScalePen;
			

            
        }
}
