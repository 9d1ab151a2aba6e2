/*
 * Adjusts a ground-plane angle using the camera distortion factor from Constants.
 */
using peldador.Utils;
using UnityEngine;

namespace peldador.Cydevex {
    public static class FloatExtensions {
        /// <summary>
        /// Folds the angle to Vector3.right into 0 to π/2 and computes atan(tan θ /
        /// CAMERA_Y_DISTORTION). It then shifts θ by the difference of their magnitudes, signed by
        /// the compensation; Mathf.Sign gives 1 at 0.
        /// </summary>
        public static float CompensateOrtographicAngle(this float angleInRadians) {
            float normalizedAngle = angleInRadians.NormalizeAngleInRadians();
            Vector3 correspondingPoint = VectorExtensions.Build3DDirection(normalizedAngle);
            float angle = Vector3.Angle(Vector3.right, correspondingPoint) * Mathf.Deg2Rad;
            if (angle > Mathf.PI / 2f) {
                angle = Mathf.PI - angle;
            }

            float determinedCompensation = Mathf.Atan(Mathf.Tan(normalizedAngle) / Constants.CAMERA_Y_DISTORTION);

            float compensatedAngle = normalizedAngle - (Mathf.Abs(angle) - Mathf.Abs(determinedCompensation)) * Mathf.Sign(determinedCompensation);

            return compensatedAngle;
        }
    }
}
