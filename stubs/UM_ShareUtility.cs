// Stand-in for the mobile sharing plug-in: a device's share sheet, not rebuilt. It prints what would
// be shared.
using System;
using UnityEngine;

public static class UM_ShareUtility {
	public static void ShareMedia(string caption, string message, Texture2D image) {
		Console.WriteLine("share: " + caption + " | " + message + " | image '" + image.name + "' " + image.width + "x" + image.height);
	}
}
