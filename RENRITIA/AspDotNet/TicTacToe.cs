using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Drawing; //for Toolboxbitmap attribute

namespace RENRITIA.AspDotNet
{
    // Define the Toolbox Icon for the custom control
	[System.Drawing.ToolboxBitmap("IDB_BITMAP1"),
	ToolboxData("<{0}:TicTacToe runat=server></{0}:TicTacToe>")]	
		public class TicTacToe : Control{
		/// <summary>
		/// Defaults give a white board with black text and grid lines. ForegroundColor is never
		/// used in rendering.
		/// </summary>
		private string m_BackgroundColor = "#FFFFFF";
		private string m_ForegroundColor = "#000000";
		private string m_LineColor = "#000000";

		public TicTacToe()
		{
		}

		//BackgroundColor Property: User may get or set the background color of the control 
		public string BackgroundColor {
			get { return m_BackgroundColor; }
			set { m_BackgroundColor = value; }
		}
		//ForegroundColor Property: User may get or set the text (foreground) color of the control 
		public string ForegroundColor {
			get { return m_ForegroundColor; }
			set { m_ForegroundColor = value; }
		}
		//LineColor Property: User may get or set the color of the Grid Lines of the control 
		public string LineColor {
			get { return m_LineColor;	}
			set { m_LineColor = value; }
		}

		//Register client script blocks in the OnInit method
		protected override void OnInit(EventArgs e)
		{
			// The script keeps one global turn flag for the whole page, so several boards on a
			// page share turns. Clearing a cell does not flip the flag.
			string changeCellCode="<script language=javascript>\n"+
									"var g_bXWentLast = false;\n"+
									"function OnClickCell(cell)\n"+
									"{\n"+
										"if (cell.innerText == \"\\u00a0\")\n"+
										"{\n"+
											 "if (g_bXWentLast)\n"+
												"cell.innerText = \"O\";\n"+
											 "else\n"+
												"cell.innerText = \"X\";\n"+
											 "g_bXWentLast = !g_bXWentLast;\n"+
										"}\n"+
										"else \n"+
										"cell.innerText = \"\\u00a0\";\n"+
									"}\n"+
								  "</script>";
			// Registering under the fixed key "CellCode" means the block is emitted once per page
			// even with several controls.
			Page.RegisterClientScriptBlock("CellCode",changeCellCode);
		}
	 
		//Render the control using Code
		protected override void Render(HtmlTextWriter output)
		{
			// Color values are written into the markup unescaped, so they must be valid HTML color
			// strings.
			output.WriteLine("<table border=1 cellpadding=0 borderColor=\""+m_LineColor+"\" style=\"background-color:"+m_BackgroundColor+"\" cellspacing=0 width=\"30%\">");
			// The board size is fixed at three rows of three cells.
			for(int r=0; r < 3; r++)
			{
				//output the tic tac toe grid with nine cells
				output.WriteLine("<tr>");				
				
				//Create one row and three columns (cells) to a row					
				for(int c=0; c < 3; c++)
				{
					//Add a new cell
					output.WriteLine("<td width=\"33%\" align=center>"); 
					//Add the font information
					output.WriteLine("<font size=7 weight=900 face=sans-serif>");
					//call a javascipt function when the cell is clicked
					output.WriteLine("<span onclick=\"OnClickCell(this)\" style=\"cursor:hand\">");
					// Each cell starts as a non-breaking space, which the script's innerText test
					// treats as empty, so the first click places X; clearing a cell puts it back.
					output.WriteLine("&nbsp;</span></font></td>");
				}

				//After the row is complete, the new row is made
				output.WriteLine("</tr>");
			}
			output.WriteLine("</table>");
		}
	}
}
