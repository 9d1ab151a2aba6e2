/*
 * Converts between a compass Direction flag set, an angle in radians on the x–z ground plane, and
 * a unit offset vector, and maps angles or offsets back to directions. Angles run counterclockwise
 * from east (0) through north (π/2), west (π) and south (3π/2). For the eight-way lookup, eight
 * intervals split the circle; each is π/4 wide and centered on one compass angle. Both angle
 * lookups first normalize the angle with an extension from the utilities namespace.
 */
using peldador.Utils;
using UnityEngine;

namespace peldador.Cydevex {
    public static class DirectionExtensions {

        //The angle ranges are in the following directions:
        //visually, x increases from west to east,
        //while visually, z increases from south to north, as always.

		private const float WEST_ANGLE = Mathf.PI;	//π
		private const float EAST_ANGLE = 0;	//0
		private const float NORTH_ANGLE = Mathf.PI / 2f;	//π/2
		private const float SOUTH_ANGLE = 3 * Mathf.PI / 2f;	//3π/2
		private const float NORTHWEST_ANGLE = 3 * Mathf.PI / 4f;	//3π/4
		private const float NORTHEAST_ANGLE = Mathf.PI / 4f;	//π/4
		private const float SOUTHWEST_ANGLE = 5 * Mathf.PI / 4f;	//5π/4
		private const float SOUTHEAST_ANGLE = 7 * Mathf.PI / 4f;    //7π/4
        
        /// <summary>
        /// East's interval wraps past 2π. Its minimum is 7π/4 + π/8 = 15π/8 and its maximum is π/8,
        /// so Minimum exceeds Maximum, and GetDirectionFromAngleFor8Directions tests it with an OR
        /// instead of a containment check.
        /// </summary>
        private static readonly Range EAST_ANGLE_INTERVAL = new Range()
        {
            Minimum = SOUTHEAST_ANGLE + NORTHEAST_ANGLE / 2f,
            Maximum = NORTHEAST_ANGLE / 2f
        };

        /// <summary>
        /// Each of the other intervals spans its compass angle ± π/8, which is half of
        /// NORTHEAST_ANGLE; for northeast that is π/8 to 3π/8. Together with east, the eight
        /// intervals tile the whole circle.
        /// </summary>
        private static readonly Range NORTHEAST_ANGLE_INTERVAL = new Range()
        {
            Minimum = NORTHEAST_ANGLE / 2f,
            Maximum = NORTHEAST_ANGLE + NORTHEAST_ANGLE / 2f
        };

        private static readonly Range NORTH_ANGLE_INTERVAL = new Range()
        {
            Minimum = NORTH_ANGLE - NORTHEAST_ANGLE / 2f,
            Maximum = NORTH_ANGLE + NORTHEAST_ANGLE / 2f
        };

        private static readonly Range NORTHWEST_ANGLE_INTERVAL = new Range()
        {
            Minimum = NORTHWEST_ANGLE - NORTHEAST_ANGLE / 2f,
            Maximum = NORTHWEST_ANGLE + NORTHEAST_ANGLE / 2f
        };

        private static readonly Range WEST_ANGLE_INTERVAL = new Range()
        {
            Minimum = WEST_ANGLE - NORTHEAST_ANGLE / 2f,
            Maximum = WEST_ANGLE + NORTHEAST_ANGLE / 2f
        };

        private static readonly Range SOUTHWEST_ANGLE_INTERVAL = new Range()
        {
            Minimum = SOUTHWEST_ANGLE - NORTHEAST_ANGLE / 2f,
            Maximum = SOUTHWEST_ANGLE + NORTHEAST_ANGLE / 2f
        };

        private static readonly Range SOUTH_ANGLE_INTERVAL = new Range()
        {
            Minimum = SOUTH_ANGLE - NORTHEAST_ANGLE / 2f,
            Maximum = SOUTH_ANGLE + NORTHEAST_ANGLE / 2f
        };

        private static readonly Range SOUTHEAST_ANGLE_INTERVAL = new Range()
        {
            Minimum = SOUTHEAST_ANGLE - NORTHEAST_ANGLE / 2f,
            Maximum = SOUTHEAST_ANGLE + NORTHEAST_ANGLE / 2f
        };
        
        private static readonly Vector3 EAST_DIRECTION_VECTOR = new Vector3(1, 0, 0);
        /// <summary>
        /// Diagonals use sin(π/4) ≈ 0.7071 on both x and z, which gives length 1 like the axis
        /// vectors.
        /// </summary>
        private static readonly Vector3 NORTHEAST_DIRECTION_VECTOR = new Vector3(Mathf.Sin(NORTHEAST_ANGLE), 0, Mathf.Sin(NORTHEAST_ANGLE));
        private static readonly Vector3 NORTH_DIRECTION_VECTOR = new Vector3(0, 0, 1);
        private static readonly Vector3 NORTHWEST_DIRECTION_VECTOR = new Vector3(-Mathf.Sin(NORTHEAST_ANGLE), 0, Mathf.Sin(NORTHEAST_ANGLE));
        private static readonly Vector3 WEST_DIRECTION_VECTOR = new Vector3(-1, 0, 0);
        private static readonly Vector3 SOUTHWEST_DIRECTION_VECTOR = new Vector3(-Mathf.Sin(NORTHEAST_ANGLE), 0, -Mathf.Sin(NORTHEAST_ANGLE));
        private static readonly Vector3 SOUTH_DIRECTION_VECTOR = new Vector3(0, 0, -1);
        private static readonly Vector3 SOUTHEAST_DIRECTION_VECTOR = new Vector3(Mathf.Sin(NORTHEAST_ANGLE), 0, -Mathf.Sin(NORTHEAST_ANGLE));


        /// <summary>
        /// North is checked before South, so a value holding both takes the north branch, and
        /// inside each branch West wins over East. A lone East or West must match exactly; any
        /// other value, such as East|West alone, returns -1, which is outside the 0 to 7π/4 range
        /// of real results.
        /// </summary>
        public static float GetAngleInRadians(this Direction direction) {
            if ((direction & Direction.North) == Direction.North) {
                if ((direction & Direction.West) == Direction.West) {
                    return NORTHWEST_ANGLE;
                } else if ((direction & Direction.East) == Direction.East) {
                    return NORTHEAST_ANGLE;
                } else {
                    return NORTH_ANGLE;
                }
            } else if ((direction & Direction.South) == Direction.South) {
                if ((direction & Direction.West) == Direction.West) {
                    return SOUTHWEST_ANGLE;
                } else if ((direction & Direction.East) == Direction.East) {
                    return SOUTHEAST_ANGLE;
                } else {
                    return SOUTH_ANGLE;
                }
            } else if (direction == Direction.West) {
                return WEST_ANGLE;
            } else if (direction == Direction.East) {
                return EAST_ANGLE;
            } else {
                return -1;
            }
        }
        /// <summary>
        /// Follows GetAngleInRadians flag for flag and returns the matching unit vector, with
        /// Vector3.zero where that method returns -1.
        /// </summary>
        public static Vector3 GetNormalizedOffset(this Direction direction) {
            if ((direction & Direction.North) == Direction.North) {
                if ((direction & Direction.West) == Direction.West) {
                    return NORTHWEST_DIRECTION_VECTOR;
                } else if ((direction & Direction.East) == Direction.East) {
                    return NORTHEAST_DIRECTION_VECTOR;
                } else {
                    return NORTH_DIRECTION_VECTOR;
                }
            } else if ((direction & Direction.South) == Direction.South) {
                if ((direction & Direction.West) == Direction.West) {
                    return SOUTHWEST_DIRECTION_VECTOR;
                } else if ((direction & Direction.East) == Direction.East) {
                    return SOUTHEAST_DIRECTION_VECTOR;
                } else {
                    return SOUTH_DIRECTION_VECTOR;
                }
            } else if (direction == Direction.West) {
                return WEST_DIRECTION_VECTOR;
            } else if (direction == Direction.East) {
                return EAST_DIRECTION_VECTOR;
            } else {
                return Vector3.zero;
            }
        }

        /// <summary>
        /// Reduces a flag set to one of four single directions. West wins over East, then only an
        /// exact North returns North, and everything else, including North|South and an empty set,
        /// falls back to South; North|East, for example, gives East.
        /// </summary>
        public static Direction GetDirectionToFace(this Direction facingDirections) {
            if ((facingDirections & Direction.West) == Direction.West) {
                return Direction.West;
            }

            if ((facingDirections & Direction.East) == Direction.East) {
                return Direction.East;
            }

            if (facingDirections == Direction.North) {
                return Direction.North;
            }

            return Direction.South;
        }

        /// <summary>
        /// Only x is read, and Unity's Mathf.Sign returns 1 for zero, so an offset with x = 0 still
        /// yields East.
        /// </summary>
        public static Direction GetDirectionFromOffset(this Vector3 offset) {
            var xSign = Mathf.Sign(offset.x);

            if (xSign >= 0) {
                return Direction.East;
            }

            return Direction.West;
        }
        /// <summary>
        /// Angles above 3π/2 or at most π/2 give East and the rest give West. So exactly π/2 counts
        /// as East, exactly 3π/2 counts as West, and π gives West.
        /// </summary>
        public static Direction GetDirectionFromAngleFor2Directions(float angleInRadians) {
			float normalizedAngleInRadians = angleInRadians.NormalizeAngleInRadians();
			if (normalizedAngleInRadians > SOUTH_ANGLE || normalizedAngleInRadians <= NORTH_ANGLE) {
				return Direction.East;
			} else {
				return Direction.West;
			}
		}
		/// <summary>
		/// East is tested first with an OR because its interval wraps through 0; the other seven
		/// follow in counterclockwise order. Example: 2π/3 ≈ 2.094 misses east, northeast and north
		/// (3π/8 to 5π/8) and falls in northwest (5π/8 ≈ 1.963 to 7π/8 ≈ 2.749), giving North|West.
		/// </summary>
		public static Direction GetDirectionFromAngleFor8Directions(float angleInRadians) {
			float normalizedAngleInRadians = angleInRadians.NormalizeAngleInRadians();
			if (normalizedAngleInRadians >= EAST_ANGLE_INTERVAL.Minimum || normalizedAngleInRadians < EAST_ANGLE_INTERVAL.Maximum) {
				return Direction.East;
			} else if (NORTHEAST_ANGLE_INTERVAL.ContainsExcludingMaximum(normalizedAngleInRadians)) {
				return Direction.North | Direction.East;
			} else if (NORTH_ANGLE_INTERVAL.ContainsExcludingMaximum(normalizedAngleInRadians)) {
				return Direction.North;
			} else if (NORTHWEST_ANGLE_INTERVAL.ContainsExcludingMaximum(normalizedAngleInRadians)) {
				return Direction.North | Direction.West;
			} else if (WEST_ANGLE_INTERVAL.ContainsExcludingMaximum(normalizedAngleInRadians)) {
				return Direction.West;
			} else if (SOUTHWEST_ANGLE_INTERVAL.ContainsExcludingMaximum(normalizedAngleInRadians)) {
				return Direction.South | Direction.West;
			} else if (SOUTH_ANGLE_INTERVAL.ContainsExcludingMaximum(normalizedAngleInRadians)) {
				return Direction.South;
			} else if (SOUTHEAST_ANGLE_INTERVAL.ContainsExcludingMaximum(normalizedAngleInRadians)) {
				return Direction.South | Direction.East;
			}
			// Returned only when no interval holds the normalized angle.
			return Direction.None;
		}
    }
}
