/*
 * Declares a callback with the same sender and EventArgs shape as EventHandler.
 */
using System;

namespace DRAVEVIO.MCSize.UI.Controls
{
    public delegate void InertiaValueChanged(object sender, EventArgs e);
}
