/*
 * Render queue numbers; kStage draws just after the geometry queue.
 */
using UnityEngine;

public class RenderQueue
{
	public const int kGeometry = 2000;
	public const int kStage = 2001;
};
