/*
 * After this camera finishes rendering, draws every line of every support in
 * Jobsite.Instance.SupportLines as immediate-mode GL segments, each in its line's colour.
 */
using System.Collections.Generic;
using UnityEngine;

public class SupportLinesBackupCamera : MonoBehaviour
{
	private static Material lineMaterial;

	private static void CreateLineMaterial()
	{
		// The material is static, so one is built on first use and shared by all instances.
		// HideAndDontSave keeps it hidden and unsaved.
		if (!lineMaterial)
		{
			// Unity has a built-in shader that is useful for drawing
			// simple colored things.
			lineMaterial = new Material(Shader.Find("Lines/Colored Blended"));
			lineMaterial.hideFlags = HideFlags.HideAndDontSave;
			lineMaterial.shader.hideFlags = HideFlags.HideAndDontSave;
		}
	}

	// Will be called after all regular rendering is done
	private void OnPostRender()
	{
		CreateLineMaterial();

		// Apply the line material
		lineMaterial.SetPass(0);

		List<SupportLinesLogic> supports = Jobsite.Instance.SupportLines;

		GL.Begin(GL.LINES);

		foreach (var support in supports)
        {
            if (support.Lines != null)
            {
				// Each start/end vertex pair forms one segment under GL.LINES.
				foreach (var line in support.Lines)
				{
					GL.Color(line.LineColor);
					GL.Vertex3(line.StartPosition.x, line.StartPosition.y, line.StartPosition.z);
					GL.Vertex3(line.EndPosition.x, line.EndPosition.y, line.EndPosition.z);
				}
			}
			

		}

		GL.End();
	}
}
