/*
 * Shows the player's overdrive meter as a quad that grows from its far edge. Each frame Update
 * reads the meter through GameManager and eases a smoothed fraction a third of the way toward it.
 * It passes that fraction to drawBox, which rebuilds the mesh Start gave this object. The glow
 * renders only while the player has overdrive.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class scriptHUDOverdrive : MonoBehaviour
{
    /// <summary>
    /// Starts at 0, equal to lastValue, so while the meter stays empty drawBox returns early and
    /// the empty mesh from Start draws nothing.
    /// </summary>
    private float curOverdrive;
    private float lastValue;
    public Transform particles;
    public Transform glow;

    public virtual void Start()
    {
        Mesh mesh = new Mesh();
        ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh = mesh;
    }

    public virtual void Update()
    {
        var player = (GameManager.getInstance().player.GetComponent(typeof(scriptPlayer)) as scriptPlayer);
        float realValue = player.shipOverdrivemeter / player.shipMaxOverdrivemeter;
        curOverdrive += ((realValue - curOverdrive) / 3);
        drawBox(curOverdrive);
        glow.GetComponent<Renderer>().enabled = player.hasOverdrive;
    }

    public virtual void drawBox(float percent)
    {
        if (percent == lastValue) return;
        lastValue = percent;
        Vector3[] newVertices = null;
        Vector2[] newUV = null;
        int[] newTriangles = null;
        Vector3[] newNormals = null;
        
        var verts = new Array();
        verts.Push(new Vector3(-5,0,-5), new Vector3(5,0,-5), new Vector3(-5,0,5), new Vector3(5,0,5));
        
        var uvs = new Array();
        uvs.Push(new Vector2(1,1), new Vector2(0,1), new Vector2(1,0), new Vector2(0,0));

        var tris = new Array();
        tris.Push(0,1,2,1,3,2);
        
        // Only the near corners move: z is 5 at 0, giving no area, and -5 at 1, giving the full
        // quad.
        verts[0] = new Vector3(-5, 0, 5-(10*percent));
        verts[1] = new Vector3(5, 0, 5-(10*percent));
        // V tracks the same fraction, so half a meter maps v from 0 to about 0.5 across the
        // visible part.
        uvs[0] = new Vector2(1, 0.999f*percent);
        uvs[1] = new Vector2(0, 0.999f*percent);

        newVertices = verts.ToBuiltin(typeof(Vector3)) as Vector3[];
        newUV = uvs.ToBuiltin(typeof(Vector2)) as Vector2[];
        newTriangles = tris.ToBuiltin(typeof(int)) as int[];

        Mesh mesh = ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh;
        mesh.vertices = newVertices;
        mesh.uv = newUV;
        mesh.triangles = newTriangles;
    }

    public virtual void Main()
    {
    }
}
