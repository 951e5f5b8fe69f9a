// Stand-in for Vectrosity's VectorLine: it keeps its points and draw window and renders nothing.
using System.Collections.Generic;
using UnityEngine;

namespace Vectrosity
{
	public enum LineType
	{
		Continuous,
		Discrete,
	}

	public enum Joins
	{
		Fill,
		Weld,
		None,
	}

	public class VectorLine
	{
		/// <summary>
		/// The lines being drawn each frame by Draw3DAuto, for the host to read.
		/// </summary>
		public static readonly List<VectorLine> autoLines = new List<VectorLine>();

		public string name;
		public Vector3[] points3;
		public float lineWidth;
		public int drawStart;
		public int drawEnd;
		public float autoTime;

		public VectorLine(string name, Vector3[] points, Material material, float width, LineType lineType, Joins joins)
		{
			this.name = name;
			points3 = points;
			lineWidth = width;
			drawEnd = points.Length - 1;
		}

		public void Resize(Vector3[] newPoints)
		{
			points3 = newPoints;
		}

		public void Draw3D()
		{
		}

		public void Draw3DAuto(float time)
		{
			autoTime = time;
			autoLines.Add(this);
		}
	}
}
