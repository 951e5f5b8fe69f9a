// Stand-in for Vectrosity's VectorLine: it keeps its points and draw window and renders nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
	public enum LineType
	{
		Continuous,
	}

	public enum Joins
	{
		Weld,
	}

	public class VectorLine
	{
		/// <summary>
		/// The lines being drawn each frame by Draw3DAuto, for the host to read.
		/// </summary>
		public static readonly List<VectorLine> autoLines = new List<VectorLine>();

		public Vector3[] points3;
		public int drawStart;
		public int drawEnd;

		public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType, Joins joins)
		{
			points3 = points;
			drawEnd = points.Length - 1;
		}

		public void Resize(Vector3[] newPoints)
		{
			points3 = newPoints;
		}

		/// <summary>
		/// Draws the window from drawStart to drawEnd; nothing is rendered here.
		/// </summary>
		public void Draw3D()
		{
		}

		public void Draw3DAuto(float time)
		{
			autoLines.Add(this);
		}
	}
}
