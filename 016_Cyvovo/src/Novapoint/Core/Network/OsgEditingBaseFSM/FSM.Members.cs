namespace Cyvovo.Novapoint.Core.Network.OsgEditingBaseFSM
{
    public abstract partial class FSM
    {
        /// <summary>
        /// Turns the 3D views' dragger (the handle that drags a grip) on or off while a machine moves points itself.
        /// The dragger is the renderer's: the renderer stand-in has none, so nothing is switched.
        /// </summary>
        public void enableDragger(bool enable)
        {
        }

        /// <summary>
        /// Puts the 3D views' dragger at the point the machine moved its grip to; the renderer stand-in has none.
        /// </summary>
        public void moveSelectedDragger(System.ValueType point)
        {
        }

        /// <summary>
        /// Shows or hides the decoration (axes) the renderer draws on the dragger; the renderer stand-in draws none.
        /// </summary>
        public void DecorateDragger(bool decorate)
        {
        }

        /// <summary>
        /// The project new network objects are made in: the edited model's.
        /// </summary>
        public QuadriProjectBase FindProjectToEdit()
        {
            return null == m_EditModel ? null : m_EditModel.Project as QuadriProjectBase;
        }
    }
}
