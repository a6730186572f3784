/*
 * Fits the seven parameters of a 3D similarity transform (three translations, three rotations in
 * radians and a scale) that carry the source points onto the paired target points, by Gauss–Newton
 * least squares. Solve starts from a fixed guess and repeats: BuildDesignMatrix takes partial
 * derivatives at the current Parameters, ComputeModel predicts the target coordinates, and the
 * residuals and derivatives go to LEquations to get a correction vector. ComputeStepLength then
 * scales that correction with a parabolic line search built on SumOfSquares before Parameters is
 * updated. The shared Parameters and Corrections fields carry state between these steps, so
 * BuildDesignMatrix must run on the current Parameters and Corrections must be set before the step
 * search.
 */
using System;
using QUADATIA.CoordLib;
using Algorithm;

namespace SevenParameterTransform
{
  class SevenParameterSolver
  {
    public const double Tolerance = 1e-8;
    public const int MaxIterations = 10;
    /// <summary>
    /// Source and target points are paired by index, and only the first SourcePoints.Length targets
    /// are read, so TargetPoints needs at least that many entries.
    /// </summary>
    public SpatialPoint[] SourcePoints;
    public SpatialPoint[] TargetPoints;
    public int ObservationCount;
    /// <summary>
    /// Order is TranslationX, TranslationY, TranslationZ, RotationX, RotationY, RotationZ, then a
    /// plain scale factor; this same order sets the design matrix columns.
    /// </summary>
    public double[] Parameters;
    public double[] Corrections;
    public double[] PredictedCoordinates;
    public double[,] DesignMatrix;
    public double[] ResidualVector;

    public SevenParameterSolver(SpatialPoint[] sourcePoints, SpatialPoint[] targetPoints)
    {
      SourcePoints = sourcePoints;
      TargetPoints = targetPoints;
      // Each point gives three observations (X, Y, Z) against seven unknowns, so two points give
      // only 6 rows and three or more are needed for more equations than unknowns.
      ObservationCount = 3 * sourcePoints.Length;

      Parameters = new double[7];
      Corrections = new double[7];
      DesignMatrix = new double[ObservationCount, 7];
      ResidualVector = new double[ObservationCount];
      PredictedCoordinates = new double[ObservationCount];
    }

    private double[] ComputeModel(double[] parameters)
    {
      var model = new double[ObservationCount];
      QUADATIASevenPar sevenPar = new QUADATIASevenPar();
      sevenPar.TranslationX = parameters[0];
      sevenPar.TranslationY = parameters[1];
      sevenPar.TranslationZ = parameters[2];
      sevenPar.RotationX = parameters[3];
      sevenPar.RotationY = parameters[4];
      sevenPar.RotationZ = parameters[5];
      // Parameters[6] is a plain scale factor (1 means no scale), while QUADATIASevenPar.Scale is
      // in parts per million. For example, 1.000002 becomes (1.000002 − 1) × 1e6 = 2.
      sevenPar.Scale = (parameters[6] - 1) * 1e6;

      // ObservationCount / 3 is the number of source points; results are stored flat as X, Y, Z
      // per point.
      for (var i = 0; i < ObservationCount / 3; i++)
      {
        var transformed = TransformPoint(SourcePoints[i], sevenPar);
        model[3 * i] = transformed.X;
        model[3 * i + 1] = transformed.Y;
        model[3 * i + 2] = transformed.Z;
      }
      return model;
    }
    //Teisendab ühe punkti ühest 3d koordinatsüsteemist teise seitsme parameetri abil
    public SpatialPoint TransformPoint(SpatialPoint point, QUADATIASevenPar parameters)
    {
      SpatialPoint result = new SpatialPoint();

      // Alpha, Beta and Gamma form the first row of the rotation matrix and r21–r33 the other
      // rows; BuildDesignMatrix rebuilds the same matrix as r11–r33, and both copies must stay
      // identical or the derivatives will not match this model.
      var Alpha = Math.Cos(parameters.RotationY) * Math.Cos(parameters.RotationZ);
      var Beta = Math.Cos(parameters.RotationY) * Math.Sin(parameters.RotationZ);
      var Gamma = -Math.Sin(parameters.RotationY);

      var r21 = Math.Sin(parameters.RotationX) * Math.Sin(parameters.RotationY) * Math.Cos(parameters.RotationZ) - Math.Cos(parameters.RotationX) * Math.Sin(parameters.RotationZ);
      var r22 = Math.Sin(parameters.RotationX) * Math.Sin(parameters.RotationY) * Math.Sin(parameters.RotationZ) + Math.Cos(parameters.RotationX) * Math.Cos(parameters.RotationZ);
      var r23 = Math.Sin(parameters.RotationX) * Math.Cos(parameters.RotationY);

      var r31 = Math.Cos(parameters.RotationX) * Math.Sin(parameters.RotationY) * Math.Cos(parameters.RotationZ) + Math.Sin(parameters.RotationX) * Math.Sin(parameters.RotationZ);
      var r32 = Math.Cos(parameters.RotationX) * Math.Sin(parameters.RotationY) * Math.Sin(parameters.RotationZ) - Math.Sin(parameters.RotationX) * Math.Cos(parameters.RotationZ);
      var r33 = Math.Cos(parameters.RotationX) * Math.Cos(parameters.RotationY);

      result.X = Alpha * point.X + Beta * point.Y + Gamma * point.Z;
      result.Y = r21 * point.X + r22 * point.Y + r23 * point.Z;
      result.Z = r31 * point.X + r32 * point.Y + r33 * point.Z;

      // Scale is applied after rotation and before translation; a Scale of 2 ppm multiplies by
      // 1.000002.
      result.X = result.X * (parameters.Scale * 1e-6 + 1.0);
      result.Y = result.Y * (parameters.Scale * 1e-6 + 1.0);
      result.Z = result.Z * (parameters.Scale * 1e-6 + 1.0);

      result.X = result.X + parameters.TranslationX;
      result.Y = result.Y + parameters.TranslationY;
      result.Z = result.Z + parameters.TranslationZ;
      return result;
    }

    private void BuildDesignMatrix()
    {
      var r11 = Math.Cos(Parameters[4]) * Math.Cos(Parameters[5]);
      var r12 = Math.Cos(Parameters[4]) * Math.Sin(Parameters[5]);
      var r13 = -Math.Sin(Parameters[4]);
      var r21 = Math.Sin(Parameters[3]) * Math.Sin(Parameters[4]) * Math.Cos(Parameters[5]) - Math.Cos(Parameters[3]) * Math.Sin(Parameters[5]);
      var r22 = Math.Sin(Parameters[3]) * Math.Sin(Parameters[4]) * Math.Sin(Parameters[5]) + Math.Cos(Parameters[3]) * Math.Cos(Parameters[5]);
      var r23 = Math.Sin(Parameters[3]) * Math.Cos(Parameters[4]);
      var r31 = Math.Cos(Parameters[3]) * Math.Sin(Parameters[4]) * Math.Cos(Parameters[5]) + Math.Sin(Parameters[3]) * Math.Sin(Parameters[5]);
      var r32 = Math.Cos(Parameters[3]) * Math.Sin(Parameters[4]) * Math.Sin(Parameters[5]) - Math.Sin(Parameters[3]) * Math.Cos(Parameters[5]);
      var r33 = Math.Cos(Parameters[3]) * Math.Cos(Parameters[4]);

      // Each derivative term is multiplied by Parameters[6] because the scale factor multiplies
      // the rotated coordinates in the model.
      for (var i = 0; i < ObservationCount / 3; i++)
      {
        // This is the derivative of the first rotation row with respect to RotationY dotted with
        // the source point.
        var dXdRotationY = Parameters[6] * (-Math.Sin(Parameters[4]) * Math.Cos(Parameters[5]) * SourcePoints[i].X - Math.Sin(Parameters[4]) * Math.Sin(Parameters[5]) * SourcePoints[i].Y - Math.Cos(Parameters[4]) * SourcePoints[i].Z);
        // Differentiating the first row by RotationZ gives (−r12, r11, 0), so the Z coordinate
        // drops out.
        var dXdRotationZ = Parameters[6] * (-r12 * SourcePoints[i].X + r11 * SourcePoints[i].Y);
        var rotatedX = r11 * SourcePoints[i].X + r12 * SourcePoints[i].Y + r13 * SourcePoints[i].Z;

        var dYdRotationY = Parameters[6] * (r11 * Math.Sin(Parameters[3]) * SourcePoints[i].X + r12 * Math.Sin(Parameters[3]) * SourcePoints[i].Y - Math.Sin(Parameters[3]) * Math.Sin(Parameters[4]) * SourcePoints[i].Z);
        var dYdRotationZ = Parameters[6] * (-r22 * SourcePoints[i].X + r21 * SourcePoints[i].Y);
        var rotatedY = r21 * SourcePoints[i].X + r22 * SourcePoints[i].Y + r23 * SourcePoints[i].Z;

        var dZdRotationY = Parameters[6] * (r11 * Math.Cos(Parameters[3]) * SourcePoints[i].X + r12 * Math.Cos(Parameters[3]) * SourcePoints[i].Y - Math.Cos(Parameters[3]) * Math.Sin(Parameters[4]) * SourcePoints[i].Z);
        var dZdRotationZ = Parameters[6] * (-r32 * SourcePoints[i].X + r31 * SourcePoints[i].Y);
        var rotatedZ = r31 * SourcePoints[i].X + r32 * SourcePoints[i].Y + r33 * SourcePoints[i].Z;

        // Rows 3i, 3i+1 and 3i+2 are the X, Y and Z observations of point i; the X row has 0 in
        // the RotationX column because the first rotation row does not depend on RotationX, and
        // column 6, the derivative by the scale factor, is just the rotated coordinate.
        DesignMatrix[3 * i, 0] = 1;
        DesignMatrix[3 * i, 1] = 0;
        DesignMatrix[3 * i, 2] = 0;
        DesignMatrix[3 * i, 3] = 0;
        DesignMatrix[3 * i, 4] = dXdRotationY;
        DesignMatrix[3 * i, 5] = dXdRotationZ;
        DesignMatrix[3 * i, 6] = rotatedX;
        DesignMatrix[3 * i + 1, 0] = 0;
        DesignMatrix[3 * i + 1, 1] = 1;
        DesignMatrix[3 * i + 1, 2] = 0;
        // The derivative of the second rotation row by RotationX equals the third row, so
        // dY/dRotationX is the scaled rotated Z, and likewise dZ/dRotationX is minus the scaled
        // rotated Y.
        DesignMatrix[3 * i + 1, 3] = Parameters[6] * rotatedZ;
        DesignMatrix[3 * i + 1, 4] = dYdRotationY;
        DesignMatrix[3 * i + 1, 5] = dYdRotationZ;
        DesignMatrix[3 * i + 1, 6] = rotatedY;
        DesignMatrix[3 * i + 2, 0] = 0;
        DesignMatrix[3 * i + 2, 1] = 0;
        DesignMatrix[3 * i + 2, 2] = 1;
        DesignMatrix[3 * i + 2, 3] = -Parameters[6] * rotatedY;
        DesignMatrix[3 * i + 2, 4] = dZdRotationY;
        DesignMatrix[3 * i + 2, 5] = dZdRotationZ;
        DesignMatrix[3 * i + 2, 6] = rotatedZ;
      }
    }

    /// <summary>
    /// Evaluates any trial parameter vector rather than the Parameters field, so the step search
    /// can test points without changing solver state.
    /// </summary>
    private double SumOfSquares(double[] parameters)
    {
      var model = ComputeModel(parameters);
      var sum = 0.0;
      var observed = new double[ObservationCount];
      var i = 0;

      for (i = 0; i < ObservationCount / 3; i++)
      {
        observed[3 * i] = TargetPoints[i].X;
        observed[3 * i + 1] = TargetPoints[i].Y;
        observed[3 * i + 2] = TargetPoints[i].Z;
      }

      for (i = 0; i < ObservationCount; i++)
      {
        sum += (model[i] - observed[i]) * (model[i] - observed[i]);
      }
      return sum;
    }
    
    /// <summary>
    /// Fits a parabola through the sum of squares at steps 0, 0.5 and 1 along the correction and
    /// returns the step at its vertex. For example, sums of 10, 4 and 2 give 0.5 + 0.25 × (8 / 4) =
    /// 1.0. Sums with no upward curve (for example all equal near convergence) give the full step.
    /// </summary>
    private double ComputeStepLength()
    {
      double step, sumAtStart, sumAtHalf, sumAtFull;
      var start = new double[7];
      var half = new double[7];
      var full = new double[7];

      for (var i = 0; i < 7; i++)
      {
        start[i] = Parameters[i];
        half[i] = Parameters[i] + 0.5 * Corrections[i];
        full[i] = Parameters[i] + Corrections[i];
      }
      sumAtStart = SumOfSquares(start);
      sumAtHalf = SumOfSquares(half);
      sumAtFull = SumOfSquares(full);
      if (sumAtStart - 2.0 * sumAtHalf + sumAtFull <= 0)
        return 1.0;
      step = 0.5 + 0.25 * ((sumAtStart - sumAtFull) / (sumAtStart - 2.0 * sumAtHalf + sumAtFull));
      return step;
    }
    //Teeb vabaliikmete vektori L, Teostab võrrandisüsteemi lahendamise
    public QUADATIASevenPar Solve()
    {
      // Starting guess: 10 for each translation, 0.1 rad for each rotation and a scale factor of
      // 1.
      Parameters[0] = 10.0;
      Parameters[1] = 10.0;
      Parameters[2] = 10.0;
      Parameters[3] = 0.1;
      Parameters[4] = 0.1;
      Parameters[5] = 0.1;
      Parameters[6] = 1.0;
      var coefficients = new Matrix();
      var constants = new Matrix();
      var solution = new Matrix();
      var pseudoInverse = new Matrix();
      var u = new Matrix();
      var v = new Matrix();
      var iteration = 0;

      do
      {
        iteration++;
        BuildDesignMatrix();
        // The residual vector holds observed minus predicted, so the solved corrections move the
        // model towards the targets.
        PredictedCoordinates = ComputeModel(Parameters);
        var target = new SpatialPoint();

        for (var i = 0; i < ObservationCount / 3; i++)
        {
          target = TargetPoints[i];
          ResidualVector[3 * i] = target.X - PredictedCoordinates[3 * i];
          ResidualVector[3 * i + 1] = target.Y - PredictedCoordinates[3 * i + 1];
          ResidualVector[3 * i + 2] = target.Z - PredictedCoordinates[3 * i + 2];
        }
        coefficients = new Matrix(DesignMatrix);
        constants = new Matrix(ObservationCount, 1, ResidualVector);
        var equations = new LEquations(coefficients, constants);
        // The linear system DesignMatrix × Corrections ≈ ResidualVector is solved here, and
        // solution receives the seven corrections read back by GetData.
        equations.GetRootsetGinv(solution, pseudoInverse, u, v, 1e-13);
        Corrections = solution.GetData();
        // Must follow the assignment of Corrections, since the step search reads that field.
        var step = ComputeStepLength();

        for (var i = 0; i < 7; i++)
        {
          Parameters[i] = Parameters[i] + step * Corrections[i];
        }
      } while ((Math.Abs(Corrections[0]) > Tolerance || Math.Abs(Corrections[1]) > Tolerance || Math.Abs(Corrections[2]) > Tolerance || Math.Abs(Corrections[3]) > Tolerance || Math.Abs(Corrections[4]) > Tolerance || Math.Abs(Corrections[5]) > Tolerance || Math.Abs(Corrections[6]) > Tolerance) && iteration < MaxIterations);
      QUADATIASevenPar result = new QUADATIASevenPar();
      result.TranslationX = Parameters[0];
      result.TranslationY = Parameters[1];
      result.TranslationZ = Parameters[2];
      result.RotationX = Parameters[3];
      result.RotationY = Parameters[4];
      result.RotationZ = Parameters[5];
      // Converts the scale factor back to parts per million, the inverse of the conversion in
      // ComputeModel.
      result.Scale = (Parameters[6] - 1) * 1e6;
      return result;
    }
  }
}
