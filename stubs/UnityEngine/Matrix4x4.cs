// Stand-in for UnityEngine.Matrix4x4 and FrustumPlanes: projection matrices only.
using System;

namespace UnityEngine
{
    /// <summary>
    /// Builds OpenGL-style orthographic and perspective projection matrices and reads their frustum
    /// planes back; a zero m32 marks the orthographic case, where the planes come straight from the
    /// scale and offset terms.
    /// </summary>
    public struct FrustumPlanes
    {
        public float left;
        public float right;
        public float bottom;
        public float top;
        public float zNear;
        public float zFar;
    }

    public struct Matrix4x4
    {
        // m<row><column>, OpenGL conventions like Unity's projection matrices.
        public float m00, m01, m02, m03, m10, m11, m12, m13, m20, m21, m22, m23, m30, m31, m32, m33;

        public static Matrix4x4 Ortho(float left, float right, float bottom, float top, float zNear, float zFar)
        {
            return new Matrix4x4
            {
                m00 = 2f / (right - left), m03 = -(right + left) / (right - left),
                m11 = 2f / (top - bottom), m13 = -(top + bottom) / (top - bottom),
                m22 = -2f / (zFar - zNear), m23 = -(zFar + zNear) / (zFar - zNear),
                m33 = 1f
            };
        }

        public static Matrix4x4 Perspective(float fov, float aspect, float zNear, float zFar)
        {
            float f = 1f / MathF.Tan(fov * Mathf.Deg2Rad / 2f);
            return new Matrix4x4
            {
                m00 = f / aspect, m11 = f,
                m22 = -(zFar + zNear) / (zFar - zNear), m23 = -2f * zFar * zNear / (zFar - zNear),
                m32 = -1f
            };
        }

        // Frustum planes; for a perspective matrix, left/right/bottom/top are at the near plane.
        public FrustumPlanes decomposeProjection
        {
            get
            {
                if (m32 == 0f)
                {
                    return new FrustumPlanes
                    {
                        left = (-1f - m03) / m00, right = (1f - m03) / m00,
                        bottom = (-1f - m13) / m11, top = (1f - m13) / m11,
                        zNear = (m23 + 1f) / m22, zFar = (m23 - 1f) / m22
                    };
                }
                float n = m23 / (m22 - 1f);
                return new FrustumPlanes
                {
                    left = n * (m02 - 1f) / m00, right = n * (m02 + 1f) / m00,
                    bottom = n * (m12 - 1f) / m11, top = n * (m12 + 1f) / m11,
                    zNear = n, zFar = m23 / (m22 + 1f)
                };
            }
        }
    }
}
