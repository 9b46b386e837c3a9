// Stand-in for the design surface's ControlDesigner (System.Design). Its host, Visual Studio's Web
// Forms designer, is not on these machines, and Mono's ControlDesigner throws
// NotImplementedException from its constructor. It holds only what GraphDesigner and the design
// surface example use, and is built into GraphControl instead of System.Design.
using System.ComponentModel;
using System.ComponentModel.Design;
using System.IO;

namespace System.Web.UI.Design
{
    public class ControlDesigner : IDesigner
    {
        public IComponent Component { get; private set; }

        DesignerVerbCollection IDesigner.Verbs => new DesignerVerbCollection();

        public void Initialize(IComponent component) => Component = component;

        /// <summary>The preview is the control as it renders at run time.</summary>
        public virtual string GetDesignTimeHtml()
        {
            var html = new StringWriter();
            ((Control)Component).RenderControl(new HtmlTextWriter(html));
            return html.ToString();
        }

        void IDesigner.DoDefaultAction() { }

        public void Dispose() { }
    }
}
