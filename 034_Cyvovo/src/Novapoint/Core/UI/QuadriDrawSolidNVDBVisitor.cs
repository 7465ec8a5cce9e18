/*
 * Declares three visitors that add no members, so all solid, text and info-label drawing behaviour
 * comes from their base classes.
 */
namespace Cyvovo.Novapoint.Core.UI
{
  #region QuadriDrawSolidNVDBVisitor

  public class QuadriDrawSolidNVDBVisitor : QuadriDrawSolidVisitorBase
  {
  }

  #endregion
  #region QuadriDrawTextNVDBVisitor

  public class QuadriDrawTextNVDBVisitor : QuadriDrawTextVisitorBase
  {
  }

  #endregion
  #region QuadriDrawInfoLabelsNVDBVisitor

  public class QuadriDrawInfoLabelsNVDBVisitor : QuadriDrawInfoLabelsVisitorBase
  {
  }

  #endregion
}
