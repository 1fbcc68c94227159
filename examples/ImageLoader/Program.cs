using System;
using UnityEngine;

/// <summary>
/// The caller's part of MonetizationHelper.ImageLoader: an object with a GUITexture gets the
/// component, LoadFromURL is called with the URL given on the command line, and once the picture has
/// arrived its size is printed. The engine stand-in runs the frames.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		if (args.Length != 1)
		{
			Console.Error.WriteLine("usage: dotnet run --project examples/ImageLoader -- file:///path/to/picture.png");
			return 2;
		}
		GameObject banner = new GameObject("Banner");
		GUITexture picture = banner.AddComponent<GUITexture>();
		banner.AddComponent<MonetizationHelper.ImageLoader>().LoadFromURL(args[0]);
		while (picture.texture == null)
			Engine.Step();
		Console.WriteLine(args[0] + ": " + picture.texture.width + " x " + picture.texture.height);
		return 0;
	}
}
