/*
 * Draws a horizontal bar graph as an HTML table with one row per value: a bold right-aligned label
 * cell and a cell whose blue span is sized as a percentage of the largest value. AddValue appends
 * labels and values to parallel lists and tracks the maximum. SaveViewState and LoadViewState
 * carry the lists and maximum across postbacks as one four-slot array.
 */
using System;
using System.Collections;
using System.Web.UI;
using System.Web.UI.WebControls;
namespace GarraLor.CustomControls
{
    public class BarGraphControl : Control
    {
        /// <summary>
        /// Largest value added so far; it starts at 0, so it stays 0 when only zero or negative
        /// values are added.
        /// </summary>
        private double _max = 0d;
        /// <summary>
        /// The label at index i belongs to the value at index i in the list below.
        /// </summary>
        private ArrayList _dataDescriptions;
        private ArrayList _dataValues;

        public BarGraphControl() : base()
        {
            _dataDescriptions = new ArrayList();
            _dataValues = new ArrayList();
        }

        public void AddValue(string name, double val)
        {
            _dataDescriptions.Add(name);
            _dataValues.Add(val);
            if (val > _max) _max = val;
        }

        protected override void LoadViewState(object savedState)
        {
            if (savedState != null)
            {
                // Slots follow SaveViewState's order: base state, labels, values, maximum; a null
                // slot leaves that field unchanged.
                object[] state = (object[])savedState;
                if (state[0] != null)
                    base.LoadViewState(state[0]);
                if (state[1] != null)
                    _dataDescriptions=(ArrayList)state[1];
                if (state[2] != null)
                    _dataValues = (ArrayList)state[2];
                if (state[3] != null)
                    _max = (double)state[3];
            }
        }

        protected override void Render(HtmlTextWriter output)
        {
            int loopItem = 0;
            // draw outer table
            output.RenderBeginTag(HtmlTextWriterTag.Table);
            double val;
            foreach (object valObj in _dataValues)
            {
                // turn the stored value into a number
                val = Convert.ToDouble(valObj.ToString());

                // create a row with two cells: description
                // and actual bar graph
                output.RenderBeginTag(HtmlTextWriterTag.Tr);
                // Attributes added before RenderBeginTag attach to the next tag opened, here the
                // label cell.
                output.AddAttribute(HtmlTextWriterAttribute.Align, "right");
                output.AddAttribute(HtmlTextWriterAttribute.Width, "10%");
                output.AddStyleAttribute(HtmlTextWriterStyle.FontSize, "medium");
                output.RenderBeginTag(HtmlTextWriterTag.Td);

                // render the description
                output.RenderBeginTag(HtmlTextWriterTag.Strong);
                output.Write(_dataDescriptions[loopItem].ToString());
                output.RenderEndTag();

                // render the bar graph
                output.RenderEndTag();
                // Keeps the divisor at least 1, so with a maximum of 0.5 a value of 0.5 gets 45%,
                // not 90%; this also overwrites the saved maximum.
                if (_max < 1d) _max = 1d;
                // bars are rendered as a percentage of the container's length
                // so that it resizes properly
                int barWidth = (int)decimal.Floor((decimal)(val/_max * 90d));
                string barString=String.Format("{0}%",barWidth);
                output.RenderBeginTag(HtmlTextWriterTag.Td);
                // These styles come after the cell opens, so they land on the span.
                output.AddStyleAttribute(HtmlTextWriterStyle.Width, barString);
                output.AddStyleAttribute(HtmlTextWriterStyle.BackgroundColor, "#0000FF");
                output.RenderBeginTag(HtmlTextWriterTag.Span);
                output.RenderEndTag();
                output.RenderEndTag();
                output.RenderEndTag();

                // keep track of which item we're rendering
                loopItem++;
            }
            // end the outer table
            output.RenderEndTag();
        }
        /// <summary>
        /// Changing this slot order needs the same change in LoadViewState.
        /// </summary>
        protected override object SaveViewState()
        {
            object[] state = new object[4];
            state[0] = base.SaveViewState();
            state[1] = _dataDescriptions;
            state[2] = _dataValues;
            state[3] = _max;
            return state;
        }
    }
}
