// Stand-in for the model server client library (QuadriBIMClientAPI): the warning the server sends when
// its storage runs low.
namespace QuadriBIMClientAPI.Model
{
    public delegate void QuadriLowSpaceWarningDelegate(string msg);
}
