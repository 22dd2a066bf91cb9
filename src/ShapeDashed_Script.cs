using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Builds a dashed line or circle from numberDashes child instances of Soccer.soccer.Prefab_Shape,
/// repositioning every dash each frame.
/// </summary>
public class ShapeDashed_Script : MonoBehaviour {
	public enum shapeType { NONE, DASHED_LINE, DASHED_CIRCLE };

	public List<Shape_Script> shapes = new List<Shape_Script>();

	public Color color		= Color.white;
	public float alpha		= 1;
	public float widthOfLine= 0.5f;

	// Line
	public Vector3 linePointA		= Vector3.zero;
	public Vector3 linePointB		= Vector3.zero;

	// Circle
	public float radiusOfCircle;

	// Dashed
	public int numberDashes 		= 6;

	// Shape Type
    public shapeType type 			= shapeType.DASHED_CIRCLE;

    // Use this for initialization
    void Start () {
		for (int a = 0; a < numberDashes; a++)
		{
			Shape_Script dashedShape = Instantiate(Soccer.soccer.Prefab_Shape, Vector3.zero, Quaternion.identity) as Shape_Script;
			// Update sets the type again each frame, so instances created there also get it.
			if (type == shapeType.DASHED_LINE) 			{ dashedShape.type = Shape_Script.shapeType.LINE; }
			else if (type == shapeType.DASHED_CIRCLE)	{ dashedShape.type = Shape_Script.shapeType.CURVE; }

			shapes.Add(dashedShape);
			dashedShape.transform.parent = transform;
		}
    }

    // Update is called once per frame
    void Update ()
    {
		if (isActiveAndEnabled == true)
		{
			// Setup: Initial run to setup
			if (shapes.Count != numberDashes)
			{
				// Clear
				if (shapes.Count > 0)
				{
					// Earlier instances are destroyed before the references are dropped.
					for (int a = 0; a < shapes.Count; a++)
					{
						if (shapes[a] != null) { Destroy(shapes[a].gameObject); }
					}
					shapes.Clear();
				}

				for (int a = 0; a < numberDashes; a++)
				{
					Shape_Script dashedShape = Instantiate(Soccer.soccer.Prefab_Shape, Vector3.zero, Quaternion.identity) as Shape_Script;
					shapes.Add(dashedShape);
					dashedShape.transform.parent = transform;
				}
			}

			// Updates: Dynamically adjusts on screen
			if (shapes.Count > 0)
			{
				//--------------------------
				// Draw dashed line
				//--------------------------
				if (type == shapeType.DASHED_LINE)
				{
					// Setup each dashed section
					Vector3 linePointSection = (linePointB - linePointA) / ((numberDashes * 2) - 1);
					// The line is split into 2n - 1 equal sections, with dash k covering sections
					// 2k to 2k+1. With 6 dashes there are 11 sections: dash 0 spans 0 to 1/11,
					// dash 1 spans 2/11 to 3/11, and the last ends at pointB.
					int linePointCounter = 0;
					for (int a = 0; a < numberDashes; a++)
					{
						Shape_Script dashedShape = shapes[a];

						if (dashedShape != null)
						{
							dashedShape.type = Shape_Script.shapeType.LINE;
							dashedShape.setAlpha(alpha);
							dashedShape.setColor(color, color, "Dashed_Line");
							dashedShape.widthOfLine = widthOfLine;

							// Dashed pointA
							dashedShape.pointA = linePointA + linePointSection * linePointCounter;
							linePointCounter += 1;

							// Dashed pointB
							dashedShape.pointB = linePointA + linePointSection * linePointCounter;
							linePointCounter += 1;

							// All Draw
							if (dashedShape.rend != null)
							{
								if (dashedShape.rend.enabled == false)
								{
									dashedShape.rend.enabled = true;
								}
							}
						}
					}
				}

				//--------------------------
				// Draw dashed circle
				//--------------------------
				else if (type == shapeType.DASHED_CIRCLE)
				{
					// Setup each dashed section
					int pointsInSections = 0;
					int lastStartingPoint = 0;
					float x = 0, z = 0;
					float angle = 0;

					for (int a = 0; a < numberDashes; a++)
					{
						Shape_Script dashedShape = shapes[a];

						if (dashedShape != null)
						{
							dashedShape.type = Shape_Script.shapeType.CURVE;
							dashedShape.setAlpha(alpha);
							dashedShape.setColor(color, color, "Dashed_Circle");
							dashedShape.widthOfLine = widthOfLine;


							// Number of gizmo points requested/skipped (per shape), note: Any upate to shape's point count must be applied here as well
							dashedShape.pointsInCurve = 10;

							// This must be applied in case prefab/original gets a value change
							if (dashedShape.lineRenderer != null)
							{
								// This has to match the number of gizmo points per shape
								dashedShape.lineRenderer.positionCount = dashedShape.pointsInCurve;
							}

							// Total points in dash lines
							pointsInSections = numberDashes * 2 * dashedShape.pointsInCurve;
							// The circle is split into numberDashes * 2 * 10 steps. With 6 dashes
							// that is 120 steps of 3°. Dash k starts at step 20k, so dash 0 spans
							// 0° to 27° and dash 1 starts at 60°.
							angle = 360f / pointsInSections * Mathf.Deg2Rad;

							// Remove previous points
							if (dashedShape.vertexInCurve.Count > 0)
							{
								dashedShape.vertexInCurve.Clear();
							}

							for (int b = 0; b < dashedShape.pointsInCurve; b++)
							{
								// Loop through each array point and draw parsed position
								x = radiusOfCircle * Mathf.Cos(angle * lastStartingPoint);
								z = radiusOfCircle * Mathf.Sin(angle * lastStartingPoint);

								// Set position
								Vector3 pos = new Vector3(x, 0, z);
								// Points are centred on this object's local position.
								Vector3 transPos = transform.localPosition;
								pos = transPos + pos;

								// Add to list
								dashedShape.vertexInCurve.Add(pos);
								lastStartingPoint += 1;
							}
							// Skips as many steps as a dash draws, leaving an equal gap before the
							// next dash.
							lastStartingPoint += dashedShape.pointsInCurve;

							// All Draw
							if (dashedShape.rend != null)
							{
								// Shape_Script hides every shape in Start, so each dash has to be
								// shown here.
								if (dashedShape.rend.enabled == false)
								{
									dashedShape.rend.enabled = true;
								}
							}
						}
					}
				}
			}
		}
	}
}
