/*
 * Draws marks for a vehicle definition and a matter onto a base image and returns the resulting
 * bitmap.
 */
using Data.Models;
using Logic.HelperModels.Drawing;
using SkiaSharp;

namespace Logic.Features.Drawing
{
	public interface IVehicleMarksDrawer
	{
		SKBitmap DrawVehicle(string baseImagePath, VehicleDefinition vehicle, string danger, Zenrenex matter, List<string> signImages, string imagesFolderPath);
	}
}
