using UnityEngine;

// Enforces arbitary render queue order for multi-material
// renderers -- does not handle instancing.
[AddComponentMenu("Rendering/SetRenderQueue")]
public class DepthMask_SetRenderQueue : MonoBehaviour 
{
	[SerializeField] protected int[] m_queues = new int[]{3000};
	
	/// <summary>
	/// Material i gets queue i. Extra materials or extra queue entries are left alone.
	/// </summary>
	protected void Awake() 
	{
		Material[] materials = renderer.materials;
		for (int q = 0; q < materials.Length && q < m_queues.Length; q++)
			materials[q].renderQueue = m_queues[q];
	}
}
