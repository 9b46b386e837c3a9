namespace GarraLor.CustomControls { 
    using System.Collections;
    using System.ComponentModel;

    public partial class DataBoundControl { 

        /// <summary>
        /// An IEnumerable is walked as it is, so a data reader gives DbDataRecord rows. An
        /// IListSource gives its list: a DataTable's DataRowView rows, or, where the list holds
        /// list collections as a DataSet's does, the first of them.
        /// </summary>
        protected IEnumerable GetResolvedDataSource(object dataSource) {
            IListSource listSource = dataSource as IListSource;
            if (listSource == null) {
                return (IEnumerable)dataSource;
            }
            IList list = listSource.GetList();
            if (listSource.ContainsListCollection) {
                PropertyDescriptorCollection lists = ((ITypedList)list).GetItemProperties(new PropertyDescriptor[0]);
                return (IEnumerable)lists[0].GetValue(list[0]);
            }
            return list;
        }
    }
}
