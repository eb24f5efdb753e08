/*
 * Extension helpers for road code: they join list or array elements into one string with a
 * delimiter, lift a 2D vector into the XZ plane, and snap a point's height onto the collider
 * surface found by raycasts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Parabox.Road
{
	public static class RoadUtils
	{
	    /**
	     * 	Format a List 								http://stackoverflow.com/questions/3143663/c-sharp-array-of-objects-to-string
	     *	Concatenate all the "toString" of list
	     */
		public static string ToFormattedString<TSource>(this List<TSource> list, string delim)
		{
			// A null list throws when Count is read; an empty one returns an empty string.
			if(list.Count < 1)
				return string.Empty;
			
			StringBuilder output = new StringBuilder();

            // The last element is appended after the loop so there is no trailing delimiter:
            // [1,2,3] with ", " gives "1, 2, 3".
            for (int i = 0; i < list.Count - 1; i++)
                output.Append(list[i].ToString() + delim);

            output.Append(list[list.Count - 1].ToString());
				
			return output.ToString();
		}

        /**
         * Array version
         */
        public static string ToFormattedString<TSource>(this TSource[] arr, string delimiter)
        {
            if (arr.Length < 1)
                return string.Empty;

            StringBuilder output = new StringBuilder();

            for (int i = 0; i < arr.Length - 1; i++)
                output.Append(arr[i].ToString() + delimiter);

            // Uses Append(object) on the last element, which appends nothing for null, while
            // earlier null elements throw on ToString.
            output.Append(arr[arr.Length-1]);

            return output.ToString();
        }


		public static Vector3 ToVector3Y(this Vector2 vec, float y)
		{
			// The 2D y becomes z: (3,4) with y 7 gives (3,7,4).
			return new Vector3(vec.x, y, vec.y);
		}
		
		public static Vector3 GroundHeight(Vector3 v) {
			RaycastHit hit = new RaycastHit();
			// Each hit overwrites y, so the last successful ray wins; the final cast starts 1000
			// units above the already adjusted point. With no hits, v is returned unchanged.
			if (Physics.Raycast(v, -Vector3.up, out hit, float.PositiveInfinity))
			{
				v.y = hit.point.y;
			}
			if (Physics.Raycast(v, Vector3.up, out hit, float.PositiveInfinity))
			{
				v.y = hit.point.y;
			}
			if (Physics.Raycast(v + Vector3.up * 1000, -Vector3.up, out hit))
			{
				v.y = hit.point.y;
			}
			return v;
		}
		
	}
}
