/*
 * Shows the player's shield as a square pie that loses slices as the shield drops. Update turns
 * the shield into a percentage capped at 100 and eases it a third of the way per frame. It passes
 * the result to drawCircle, which collapses the perimeter of a fan mesh around its center vertex.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class scriptHUDShield : MonoBehaviour
{
    private float curShield;
    private float lastValue;

    public virtual void Start()
    {
        Mesh mesh = new Mesh();
        ((MeshFilter)GetComponent(typeof(MeshFilter))).mesh = mesh;
    }

    public virtual void Update()
    {
        var player = (GameManager.getInstance().player.GetComponent(typeof(scriptPlayer)) as scriptPlayer);
        float realValue = Math.Min(100, (player.shipShield / player.shipMaxShield) * 100);
        curShield += ((realValue - curShield) / 3);
        drawCircle(curShield);
    }

    public virtual void drawCircle(float percent)
    {
        if (percent == lastValue) return;
        lastValue = percent;
        Vector3[] newVertices = null;
        Vector2[] newUV = null;
        int[] newTriangles = null;
        Vector3[] newNormals = null;
        Array verts = new Array();
        // Nine perimeter vertices surround center 5. Vertices 1 and 2 share a start point, so the
        // sweep's first and last edges can move apart.
        verts.Push(new Vector3(-5,0,-5), new Vector3(0,0,-5), new Vector3(0,0,-5), new Vector3(5,0,-5), new Vector3(-5,0,0), new Vector3(0,0,0), new Vector3(5,0,0), new Vector3(-5,0,5), new Vector3(0,0,5), new Vector3(5,0,5));
        Array uvs = new Array();
        uvs.Push(new Vector2(1,1), new Vector2(0.5f,1), new Vector2(0.5f,1), new Vector2(0,1), new Vector2(1,0.5f), new Vector2(0.5f,0.5f), new Vector2(0,0.5f), new Vector2(1,0), new Vector2(0.5f,0), new Vector2(0,0));
        Array tris = new Array();
        tris.Push(0,1,5,2,3,5,3,6,5,6,9,5,9,8,5,8,7,5,4,5,7,0,5,4);
        float ratio = 12.5f;
        // Perimeter in sweep order; each of the eight 12.5-percent steps runs from one entry to
        // the next.
        Array order = new Array(2,3,6,9,8,7,4,0,1);
        // At 80, 20/12.5 floors to 1, so vertex 3 moves 0.6 of the way toward 6, to (5,0,-2).
        // Vertex 2 is then pulled onto it. The cap of 7 keeps current+1 inside the nine entries at
        // 0.
        int current = (int)(Mathf.Min(Mathf.Floor((100-percent)/ratio), 7));
        int last = RuntimeServices.UnboxInt32(order[current]);
        int next = RuntimeServices.UnboxInt32(order[current+1]);
        float lerp = -(percent-(100-(ratio*current)))/ratio;
        verts[last] = Vector3.Lerp((Vector3)verts[last], (Vector3)verts[next], lerp);
        uvs[last] = Vector2.Lerp((Vector2)uvs[last], (Vector2)uvs[next], lerp);
        // Earlier vertices fold onto the moved one, so their triangles have no area. At 0 all of
        // them meet vertex 1 and nothing shows.
        for (int i = current-1; i >= 0; --i)
        {
            verts[RuntimeServices.UnboxInt32(order[i])] = verts[last];
            uvs[RuntimeServices.UnboxInt32(order[i])] = uvs[last];
        }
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
