/*
 * Static angle helpers that turn direction vectors into heading and pitch in degrees and keep two
 * angles within 180 of each other for interpolation.
 */
using System;
using UnityEngine;

public class EulerHelper
{
    public static float XAngleFromDirection(Vector3 dir)
    {
        dir.Normalize();
        Vector3 newdir = new Vector3(dir.x, 0, dir.z);
		newdir.Normalize ();
		float dot = Vector3.Dot ( newdir, Vector3.fwd );
		dot = Mathf.Clamp ( dot, -1.0f, 1.0f );
        // Radians to degrees; the x sign picks the side, so (-1,0,0) gives acos(0)=90, then 270.
        float angle = Mathf.Acos(dot) * 57.2957764f;
        if (dir.x < 0)
            angle = 360 - angle;
        return angle;
    }

    public static Vector3 XYAngleFromDirection(Vector3 dir)
    {
        dir.Normalize();
        Vector3 horiz = new Vector3(dir.x, 0, dir.z);
        horiz.Normalize();

        float dotupdown = Vector3.Dot(dir, horiz);
        dotupdown = Mathf.Clamp(dotupdown, -1.0f, 1.0f);
        float Yangle = Mathf.Acos(dotupdown) * 57.2957764f;
        // Pitch is the angle between dir and its horizontal part, mirrored when pointing up.
        if (dir.y > 0)
            Yangle = 360 - Yangle;
		float dot = Vector3.Dot (horiz, Vector3.fwd);
		dot = Mathf.Clamp ( dot, -1.0f, 1.0f );
        float Xangle = Mathf.Acos(dot) * 57.2957764f;
        if (dir.x < 0)
            Xangle = 360 - Xangle;

        Vector3 res = new Vector3(
            Xangle,
            Yangle,
            0);
        return(res);
    }
	
	/// <summary>
	/// Shifts rhs by 360 to lie within 180 of lhs: lhs 350, rhs 10 becomes 370.
	/// </summary>
	public static void FixAngle(float lhs, ref float rhs)
	{
		// limit the rotation around the y axis to a maximum of 180 deg
		if(Mathf.Abs( lhs - rhs ) > 180)
		{
			// orient angles so that the interpolation takes the lesser angle
			if(lhs > rhs)
				rhs = 360 + rhs;
			else
				rhs = rhs - 360;
		}
	}
}
