/*
 * Binds an export of the native FileDialogCPP plugin, which returns an unmanaged pointer.
 */
using System;
using System.Runtime.InteropServices;
using UnityEngine;

public class LHFileDialogCPP
{
	const string PluginName = "FileDialogCPP";

	[DllImport(PluginName)]
	public static extern IntPtr OpenFileDialogCPP();
}
