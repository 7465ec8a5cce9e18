/*
 * Declares an empty public class in the SketchUp extension namespace, with no members.
 */
using System.Windows.Forms;
using Cyvovo.Beldalio.Core.UI;
using Cyvovo.Core.Application;
using Cyvovo.Beldalio;
using Cyvovo.Beldalio.Extensions.SketchUp.Windows;

namespace Cyvovo.Beldalio.Extensions.SketchUp
{
  public class SketchUpActions
  {
  }

}
