/*
 * Declares a value-changed callback with the standard event-handler signature.
 */
using System;

namespace EhastaksharCommon.UserControls
{
    public delegate void OnValueChanged(object sender, EventArgs e);

}
