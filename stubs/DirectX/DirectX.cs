// Stand-in for Managed DirectX's Microsoft.DirectX assembly (a Windows renderer that can't be had
// here): the exception type and the matrix and vector math that GFX.D3D uses, computed for real.
using System;

namespace Microsoft.DirectX
{
    public class DirectXException : Exception
    {
        public DirectXException(string message) : base(message) { }
    }

    public struct Vector3
    {
        public float X, Y, Z;

        public Vector3(float x, float y, float z) { X = x; Y = y; Z = z; }

        /// <summary>Transforms (X, Y, Z, 1) as a row vector by the matrix.</summary>
        public static Vector4 Transform(Vector3 v, Matrix m)
        {
            return new Vector4(
                v.X * m.M11 + v.Y * m.M21 + v.Z * m.M31 + m.M41,
                v.X * m.M12 + v.Y * m.M22 + v.Z * m.M32 + m.M42,
                v.X * m.M13 + v.Y * m.M23 + v.Z * m.M33 + m.M43,
                v.X * m.M14 + v.Y * m.M24 + v.Z * m.M34 + m.M44);
        }
    }

    public struct Vector4
    {
        public float X, Y, Z, W;

        public Vector4(float x, float y, float z, float w) { X = x; Y = y; Z = z; W = w; }
    }

    /// <summary>A row-major 4x4 matrix for row vectors, as Direct3D uses.</summary>
    public struct Matrix
    {
        public float M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44;

        public static Matrix Identity
        {
            get
            {
                Matrix m = new Matrix();
                m.M11 = m.M22 = m.M33 = m.M44 = 1;
                return m;
            }
        }

        public static Matrix Translation(float x, float y, float z)
        {
            Matrix m = Identity;
            m.M41 = x;
            m.M42 = y;
            m.M43 = z;
            return m;
        }

        /// <summary>Left-handed orthographic projection of a width x height volume centred on the origin.</summary>
        public static Matrix OrthoLH(float width, float height, float zNear, float zFar)
        {
            Matrix m = Identity;
            m.M11 = 2 / width;
            m.M22 = 2 / height;
            m.M33 = 1 / (zFar - zNear);
            m.M43 = zNear / (zNear - zFar);
            return m;
        }

        public static Matrix operator *(Matrix a, Matrix b)
        {
            float[] x = a.ToArray(), y = b.ToArray(), r = new float[16];
            for (int row = 0; row < 4; row++)
                for (int col = 0; col < 4; col++)
                    for (int k = 0; k < 4; k++)
                        r[row * 4 + col] += x[row * 4 + k] * y[k * 4 + col];
            return FromArray(r);
        }

        private float[] ToArray()
        {
            return new float[] { M11, M12, M13, M14, M21, M22, M23, M24, M31, M32, M33, M34, M41, M42, M43, M44 };
        }

        private static Matrix FromArray(float[] r)
        {
            Matrix m = new Matrix();
            m.M11 = r[0]; m.M12 = r[1]; m.M13 = r[2]; m.M14 = r[3];
            m.M21 = r[4]; m.M22 = r[5]; m.M23 = r[6]; m.M24 = r[7];
            m.M31 = r[8]; m.M32 = r[9]; m.M33 = r[10]; m.M34 = r[11];
            m.M41 = r[12]; m.M42 = r[13]; m.M43 = r[14]; m.M44 = r[15];
            return m;
        }
    }
}
