/*
 * Declares internal enums for drive-wheel layout and speed units.
 */
using UnityEngine;
using UnityEngine.UI;


namespace UnityStandardAssets.Vehicles.Car
{
	internal enum CarDriveType
	{
		FrontWheelDrive,
		RearWheelDrive,
		FourWheelDrive
	}
	
	
	internal enum SpeedType
	{
		MPH,
		KPH
	}
}
