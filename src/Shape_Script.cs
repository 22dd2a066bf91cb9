/* Shape_Script.cs
 *
 * This script is used to draw and shape and form on screen
 */

using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Draws one shape with the LineRenderer on this object. Points are rebuilt every Update from the
/// public fields, so callers change the fields, not the renderer.
/// </summary>
public class Shape_Script : MonoBehaviour
{
	//----------------------------------
	// Enums
	//----------------------------------
	public enum shapeType
	{
		NONE,
		LINE,
		CIRCLE,
		SINE_WAVE,
		CURVE
	}

	//----------------------------------
	// Properties
	//----------------------------------
	public LineRenderer lineRenderer;
	public Renderer rend;

	public Color color01            = Color.red;
	public Color color02            = Color.blue;
	public float alpha              = 1f;
	public Gradient gradient;

	public float widthOfLine        = 0.5f;

	// Line
	int pointsInLine                = 2;
	public Vector3 pointA           = Vector3.zero;
	public Vector3 pointB           = Vector3.zero;

	// Curving
	public int lengthOfCurve        = 20;
	public int pointsInCurve        = 20;
	public List<Vector3> vertexInCurve = new List<Vector3>();

	// Circle
	public float radiusOfCircle;
	public int pointsInCircle       = 60;

	// Shape Type
	public shapeType type           = shapeType.CIRCLE;


	//----------------------------------
	// Common Functions
	//----------------------------------

	void Start()
	{
		lineRenderer 				= GetComponent<LineRenderer>();


		lineRenderer.startWidth 	= widthOfLine;
		lineRenderer.endWidth 		= widthOfLine;

		// Default
		rend						= lineRenderer.GetComponent<Renderer>();


		// Set the number of points on the shape's line
		switch (type)
		{
			case shapeType.CIRCLE:
				// One extra point repeats the first so the circle closes. With 60 points there are
				// 61 positions 6° apart, from 6° to 366°.
				lineRenderer.positionCount = pointsInCircle + 1;
				break;
			case shapeType.LINE:
				lineRenderer.positionCount = pointsInLine;
				break;
			default:
				lineRenderer.positionCount = pointsInCurve;
				break;
		}

		// Initial shape setup
		setAlpha(alpha);
		// "START" forces the gradient to be built even though the colours still equal their
		// defaults.
		setColor(color01, color02, "START");

		// Initially all shapes are hidden
		rend.enabled = false;
	}


	void Update()
	{
		// Handle re-draw of shape if line width changes
		if (lineRenderer.bounds.size.x != widthOfLine)
		{
			lineRenderer.startWidth = widthOfLine;
			lineRenderer.endWidth = widthOfLine;
		}

		// Circle
		//----------------------------------
		if (type == shapeType.CIRCLE)
		{
			// Parse array in order to get position of next point
			lineRenderer.positionCount = pointsInCircle + 1;


			// Loop through each array point and draw parsed position
			for (int a = 0; a < pointsInCircle + 1; a++)
			{
				float x = 0, z = 0;
				float angle = 0;

				// Calculate point slice length after parsing each "pointsInCircle" thus clipping "a" to 360 degrees
				angle = 360f / pointsInCircle * (a + 1) * Mathf.Deg2Rad;

				// Calculate x,z position vertex for a point
				x = radiusOfCircle * Mathf.Cos(angle);
				z = radiusOfCircle * Mathf.Sin(angle);

				// Set position & do any transforms
				Vector3 pos = new Vector3(x, 0, z);
				// The circle is centred on the object's local position.
				Vector3 transPos = transform.localPosition;

				pos = transPos + pos;

				// Set position of vertex on the line
				lineRenderer.SetPosition(a, pos);
			}
		}

		// Line
		//----------------------------------
		else if (type == shapeType.LINE)
		{
			lineRenderer.positionCount = pointsInLine;
			Vector3 pos = Vector3.zero;

			// Point A
			pos = pointA;
			 lineRenderer.SetPosition(0, pos);

			// Point B
			pos = pointB;
			lineRenderer.SetPosition(1, pos);
		}

		// Curve
		//----------------------------------
		else if (type == shapeType.CURVE)
		{
			// CURVE takes its point count from vertexInCurve and overwrites pointsInCurve to
			// match, so an empty list draws nothing.
			if (pointsInCurve != vertexInCurve.Count)
			{
				pointsInCurve = vertexInCurve.Count;
				lineRenderer.positionCount = pointsInCurve;
			}

			Vector3 pos = Vector3.zero;

			// Loop through each array point and draw parsed position
			for (int a = 0; a < pointsInCurve; a++)
			{
				pos = vertexInCurve[a];
				lineRenderer.SetPosition(a, pos);
			}
		}
		else
		{
			// Loop through each array point and draw parsed position
			for (int a = 0; a < lengthOfCurve; a++)
			{
				// Parse array in order to get position
				Vector3 pos = Vector3.zero;

				// Sine Wave: y-axis
				if (type == shapeType.SINE_WAVE)
				{
					// Points are 0.5 apart on x, and Time.time animates y.
					pos = new Vector3(a * .5f, Mathf.Sin(a + Time.time), 0);
				}

				// Straight Line
				else
				{
					pos = new Vector3(a * 1, 0, 0);
				}

				// Set position & do any transforms
				pos = transform.position + pos;
				// The rotation is applied after adding transform.position, so it pivots around the
				// world origin rather than the object.
				pos = Quaternion.Euler(270, 0, 0) * pos;

				// Set position of vertex on the line
				lineRenderer.SetPosition(a, pos);
			}
		}
	}

	public void setAlpha(float alpha)
	{
		// Only stores alpha. It reaches the renderer at the next setColor call that rebuilds the
		// gradient.
		this.alpha				= alpha;
	}

	// We set the default color01 = color02, this initial kick-off the setting of the colors
	public void setColor(Color color01, Color color02, string ID = "")
	{
		// The gradient is rebuilt only when a colour or the alpha differs or ID is "START".
		if (ID == "START" || gradient.alphaKeys[0].alpha != alpha || (Game_GlobalFunc.ColorsAreSame(this.color01, color01, true) == false || Game_GlobalFunc.ColorsAreSame(this.color02, color02, true) == false))
		{
			this.color01				= color01;
			this.color02				= color02;

			gradient.SetKeys(
				new GradientColorKey[]
				{
					new GradientColorKey(color01, 0.0f),
					new GradientColorKey(color02, 1.0f)
				},

				new GradientAlphaKey[]
				{
					new GradientAlphaKey(alpha, 0.0f),
					new GradientAlphaKey(alpha, 1.0f)
				}
			);

			if (name == "Ball_Marker") { Debug_Log.Out("Shape_Script.setColor: name = " + name + ", ID = " + ID + ", alpha = " + alpha, 3, null, Debug_Log_Color.NONE); }

			// lineRenderer is null if this runs before Start. The colours are still stored, and
			// Start reapplies them with "START".
			if (lineRenderer != null) {lineRenderer.colorGradient = gradient;}
		}
	}
}
