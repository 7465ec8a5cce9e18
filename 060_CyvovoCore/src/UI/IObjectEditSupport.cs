/*
 * Declares one bool query that takes any object and tells whether that object's properties can be
 * edited.
 */
using System;

namespace Cyvovo.Core.UI
{
    public interface IObjectEditSupport
    {
        bool CanEditProperties(Object obj);
    }
}
