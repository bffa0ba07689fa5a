/*
 * Enumerations for speed display units and which wheels are driven.
 */
using UnityEngine;


enum SpeedType
{
	MPH,
	KPH
}
  
enum CarDriveType
{
	FrontWheelDrive,
	BackWheelDrive,
	FourWheelDrive
}
