/*
 * Callback type carrying an action name, a sub-action and a string value.
 */
using System;

using DRAVEVIO.MCSize.Config;

namespace DRAVEVIO.MCSize.Project
{
	
	public delegate void Action(string action, string subAction, string value);
}
