/*
 * Edits a coordinate reference system held in a CRSWrapper from a property grid. The editor asks
 * the host for its IWindowsFormsEditorService, shows a SelectCRSForm modally, and on OK returns a
 * new wrapper built from the form's selection. CRSWrapper carries the selection criteria and
 * formats them as library-prefixed codes for display.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QuadriBIMClientAPI.Model;

namespace Cyvovo.Novapoint.Core.Server.UI.QuadriCloudExplorer
{
	internal class CRSTypeEditor : UITypeEditor 
	{
		/// <summary>
		/// The service is fetched anew on each EditValue call; the form is created once per editor
		/// instance and then reused.
		/// </summary>
		private IWindowsFormsEditorService m_Service;
		private SelectCRSForm m_Form;

	    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand)]

        public override UITypeEditorEditStyle GetEditStyle(System.ComponentModel.ITypeDescriptorContext context)
		{ 
			// A modal dialog is offered only when there is an object being edited; otherwise the
			// base style applies.
			if (context.Instance != null) 
			{ 
				return UITypeEditorEditStyle.Modal; 
			} 
			return base.GetEditStyle(context); 
		}

	    [System.Security.Permissions.SecurityPermission(System.Security.Permissions.SecurityAction.LinkDemand)]

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			if (context.Instance != null)
			{
                // get the user interface service from the service provider.
				m_Service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

			    if (m_Service != null)
			    {
			        // The form is initialised only from the first CRSWrapper edited. Later edits
			        // reuse it with whatever state it kept, and it is not re-initialised from the
			        // new value.
			        if (m_Form == null)
			        {
			            var wrapper = value as CRSWrapper;
			            if (wrapper != null)
			            {
			                m_Form = CreateForm(wrapper.SelectionCriteria);
			            }
			        }

			        switch (m_Service.ShowDialog(m_Form))
			        {
			            case DialogResult.OK:
			                // A fresh CRSWrapper is returned rather than changing the old one. Any
			                // result other than OK leaves value as passed in.
			                if (m_Form != null) value = new CRSWrapper(m_Form.GetSelectionCriteria());

			                break;
			        }
			    }
			}

		    // When there is no instance, or the host provides no editor service, the original
		    // value comes back unchanged.
		    return value;
		}
	    
        private static SelectCRSForm CreateForm(SelectionCriteriaBase selectionCriteria)
		    {
		        var form = new SelectCRSForm();
                form.Init(selectionCriteria);
		        return form;
		    }
	}

    public class CRSWrapper
    {
        public CRSWrapper(SelectionCriteriaBase selectionCriteria)
        {
            SelectionCriteria = selectionCriteria;
        }

        public SelectionCriteriaBase SelectionCriteria { get; private set; }

        public override string ToString()
        {
            var coordinateRefSys = SelectionCriteria.CoordRefSys;
            // A non-zero compound code gives a compound form: library L, compound 10, horizontal
            // 20 and vertical 30 format as "L:10 (L:20 - L:30)". A zero compound code gives "L:20
            // - L:30".
            if (coordinateRefSys.CompoundCRS != 0)
            {
                return string.Format("{0}:{1} ({0}:{2} - {0}:{3})", coordinateRefSys.Library,
                                     coordinateRefSys.CompoundCRS, coordinateRefSys.CoordSys,
                                     coordinateRefSys.VerticalCRS);
            }
            return string.Format("{0}:{1} - {0}:{2}", coordinateRefSys.Library, coordinateRefSys.CoordSys,
                                 coordinateRefSys.VerticalCRS);
        }
    }
}
