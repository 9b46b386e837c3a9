/*
 * Turns a bound data source into a list of strings and renders them as an HTML unordered list.
 * During data binding, each item becomes one string, taken from the DataValueField column for
 * DataRowView and DbDataRecord items and from ToString otherwise. SaveViewState stores that list
 * and LoadViewState restores it, so Render can output the same items on a postback where DataBind
 * is not called.
 */
namespace GarraLor.CustomControls { 
    using System;
    using System.Data;
    using System.Data.Common;
    using System.Collections;
    using System.Web;
    using System.Web.UI;

    public partial class DataBoundControl : Control { 
        private object _dataSource;
        private string _dataTextField; 
        private string _dataValueField;

        public string DataTextField {
            get { 
                return _dataTextField;
            }
            set { 
                _dataTextField = value;
            }
        }

        public string DataValueField {
            get { 
                return _dataValueField;
            }
            set { 
                _dataValueField = value;
            }
        }


        public object DataSource {
            get { 
                return _dataSource;
            }
            set { 
                _dataSource = value;
            }
        }

        /// <summary>
        /// For DataRowView and DbDataRecord items, the column named by _dataValueField is looked up
        /// and its value turned into text; any other item, such as a plain string, is used as its
        /// own text.
        /// </summary>
        protected string GetDataItem(object item) {
            string data;
            if (item is DataRowView) { 
                DataRowView rowView = (DataRowView)item;
                data = rowView[_dataValueField].ToString();
            }
            else if (item is DbDataRecord) { 
                DbDataRecord rec = (DbDataRecord)item;
                data = rec[_dataValueField].ToString();
            }
            else { 
                data = item.ToString();
            }
            return data;
        }

        protected override void OnDataBinding(EventArgs e) {
            base.OnDataBinding(e); 

            if (DataSource != null) { 
                IEnumerable resolvedDataSource = GetResolvedDataSource(_dataSource);
                IEnumerator enumerator = resolvedDataSource.GetEnumerator();
                // Binding again, or after view state restored the list, starts the list afresh.
                _cachedData.Clear();
                while (enumerator.MoveNext()) { 
                    _cachedData.Add(GetDataItem(enumerator.Current));
                }
            }
        }

        /// <summary>
        /// Shared by OnDataBinding, Render and the view-state methods; it holds only strings, which
        /// the string loop in Render relies on.
        /// </summary>
        private ArrayList _cachedData = new ArrayList();

        protected override void Render(HtmlTextWriter htw) {
            htw.RenderBeginTag(HtmlTextWriterTag.Ul);
            foreach ( string s in _cachedData ) {
                htw.RenderBeginTag(HtmlTextWriterTag.Li);
                // Encoding keeps characters such as < or & in the data from becoming markup.
                htw.WriteEncodedText(s);
                htw.RenderEndTag();
            }
            htw.RenderEndTag();
        }

        /// <summary>
        /// Expects the two-slot array built by SaveViewState, with slot 0 for the base control's
        /// state and slot 1 for the list, so both methods must keep the same slot order.
        /// </summary>
        protected override void LoadViewState(Object savedState) {
            if (savedState != null) {
                object[] myState = (object[])savedState;

                if ( myState[0] != null ) {
                    base.LoadViewState(myState[0]);
                }
                if ( myState[1] != null ) { 
                    _cachedData = (ArrayList)myState[1]; 
                }
            }
        }


        protected override Object SaveViewState() {
            Object[] allStates = new object[2]; 

            allStates[0] = base.SaveViewState();
            allStates[1] = _cachedData;

            return allStates;
        }

    }

}
