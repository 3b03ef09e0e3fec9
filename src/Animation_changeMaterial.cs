/*
 * Swaps the shared material on every MeshRenderer on this object and its children, inactive ones
 * included, between the two materials of each configured pair. Switching to B replaces a renderer
 * whose material has the same name as a pair's A with that pair's B, and switching to A does the
 * reverse. Renderers whose material matches no pair keep it.
 */
using UnityEngine;

/// <summary>
/// Class for the changing of material
/// </summary>
public class Animation_changeMaterial : MonoBehaviour
{
    /// <summary>
    /// Material B is for Animate, Material A is for Static 
    /// </summary>
    public enum enum_MaterialType{
        Material_A, //Static
        Material_B  //Animate
    };
    public enum_MaterialType e_MaterialType;
    
    [SerializeField] Class_Materials[] C_Materials;
    [System.Serializable]
    class Class_Materials{
        public Material Material_A;
        public Material Material_B;
    };

    public void ChangeMaterial(enum_MaterialType M_Type)
    {
        // Passing true also collects renderers on inactive children, so hidden parts are swapped
        // as well.
        MeshRenderer[] CS_MeshRenderer = GetComponentsInChildren<MeshRenderer>(true);
        
        for (int i = 0; i < CS_MeshRenderer.Length; i++)
        {
            //For Material B.
            if (M_Type == enum_MaterialType.Material_B)
            {
                for (int ci = 0; ci < C_Materials.Length; ci++)
                {
                    // Materials are matched by name, not by reference, so any material whose name
                    // equals the pair's A counts as a match.
                    if (CS_MeshRenderer[i].sharedMaterial.name == C_Materials[ci].Material_A.name)
                    {
                        CS_MeshRenderer[i].sharedMaterial = C_Materials[ci].Material_B;
                        // Stops at the first matching pair, so if two pairs share a name the
                        // earlier entry wins.
                        break;
                    }
                }
            }
            //For Material A.
            if (M_Type == enum_MaterialType.Material_A)
            {
                for (int ci = 0; ci < C_Materials.Length; ci++)
                {
                    if (CS_MeshRenderer[i].sharedMaterial.name == C_Materials[ci].Material_B.name)
                    {
                        CS_MeshRenderer[i].sharedMaterial = C_Materials[ci].Material_A;
                        break;
                    }
                }
            }
        }
    }
}
