// Stand-in for MatrixLibrary, a matrix library that no package registry serves. Only what Form1
// calls: a rows × cols matrix of doubles, its [row, col] indexer, Multiply and Inverse. The
// arithmetic is handed on to MathNet.Numerics.
using MathNet.Numerics.LinearAlgebra;

namespace MatrixLibrary
{
    public class Matrix
    {
        private readonly Matrix<double> valores;

        public Matrix(int rows, int cols)
        {
            valores = Matrix<double>.Build.Dense(rows, cols);
        }

        private Matrix(Matrix<double> m)
        {
            valores = m;
        }

        public double this[int row, int col]
        {
            get { return valores[row, col]; }
            set { valores[row, col] = value; }
        }

        public static Matrix Multiply(Matrix a, Matrix b)
        {
            return new Matrix(a.valores * b.valores);
        }

        public static Matrix Inverse(Matrix a)
        {
            return new Matrix(a.valores.Inverse());
        }
    }
}
