namespace Cyvovo.Novapoint.Core
{
    /// <summary>
    /// The kinds of drawing rules (presentation styles) the configuration holds: one for each window, view or output
    /// a presentation draws into. The name of a kind is the window name its rules are kept and looked up under.
    /// </summary>
    public enum DrawingRuleType
    {
        STANDARD,
        User,
        Plan,
        ViewPlan,
        Sections,
        CrossSection,
        LongSection,
        Isometric,
        TaskTree,
        PointCode,
        Display,
        Render,
        RenderingTask,
        GraphicalWindow,
        GraphicalModel,
        Window2D,
        Window3D,
        View3d,
        TwoDimensions,
        Config3D,
        Model3DCamera,
        Novapoint3DPresentation,
        Present3DPdf,
        VR,
        DWG,
        UMM,
        TwoDeeObject,
        ThreeDeeObject,
        TwoDeeNetElement,
        ThreeDeeNetElement
    }
}
