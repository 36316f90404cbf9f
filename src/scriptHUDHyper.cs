/*
 * Shows the player's hyper meter as a quad that shrinks toward its near edge. Each frame Update
 * reads the meter through GameManager and eases a smoothed fraction toward it. It hands that
 * fraction to drawBox, which rebuilds the mesh Start gave this object. The glow renders only while
 * the player has a hyper attack.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
using Array = UnityScript.Lang.Array;

[Serializable]
public class scriptHUDHyper : MonoBehaviour
{
    private float curHyper = 1;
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
        float realValue = player.shipHypermeter / player.shipMaxHypermeter;
        // Moves a third of the remaining gap each frame: from 1 toward 0.4 it goes to 0.8, then
        // about 0.67.
        curHyper += ((realValue - curHyper) / 3);
        drawBox(curHyper);
        glow.GetComponent<Renderer>().enabled = player.hasHyperattack;

    }

    public virtual void drawBox(float percent)
    {
        // Skips the rebuild once easing leaves the value unchanged.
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

        // Only the far corners move: z is 5 at 1, 0 at 0.5, and -5 at 0, where the quad has no
        // area.
        verts[2] = new Vector3(-5, 0, 5-(10*(1-percent)));
        verts[3] = new Vector3(5, 0, 5-(10*(1-percent)));
        // V shrinks with the quad, so the texture is cropped rather than squeezed.
        uvs[2] = new Vector2(1, 0.999f - (percent));
        uvs[3] = new Vector2(0, 0.999f - (percent));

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
