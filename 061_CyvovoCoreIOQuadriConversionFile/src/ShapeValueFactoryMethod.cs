/*
 * Declares a delegate that builds a ShapeValueNavigator, aliased here as ShapeValue, from an
 * XmlElement.
 */
using System.Xml;
using ShapeValue = Cyvovo.Core.IO.Quadri.ConversionFileHandler.ShapeValueNavigator;

namespace Cyvovo.Core.IO.Quadri.ConversionFileHandler
{
    internal delegate ShapeValue ShapeValueFactoryMethod(XmlElement xmlMode);
}
