/*
 * Static helpers for Transforms and GameObjects: resetting pose, reparenting, setting a layer over
 * a whole hierarchy, destroying, toggling or moving children, and building a slash-separated
 * hierarchy path. The child loops run from the last index down, so unparenting a child leaves the
 * indices still to visit unchanged. The GameObject overloads forward to the Transform ones.
 */
using UnityEngine;

public class Generic {

    public static void ObjectAttach( Transform lObject, Transform parent = null ){
        // Assigning parent keeps the world pose, so the local reset afterwards snaps the object
        // onto the parent's origin; with a null parent, that is the world origin.
        lObject.parent = parent;
        ObjectLocalReset( lObject );
    }
    public static void ObjectReset( Transform lObject ){
		lObject.position = Vector3.zero;
		lObject.localScale = Vector3.one;
		lObject.rotation = Quaternion.identity;
	}
	public static void ObjectLocalReset( Transform lObject ){
		lObject.localPosition = Vector3.zero;
		lObject.localScale = Vector3.one;
		lObject.localRotation = Quaternion.identity;
	}
    /// <summary>
    /// Works depth-first, setting this object's layer and then every descendant's, not just the
    /// direct children's.
    /// </summary>
    public static void ForceLayer(GameObject lGO, int lLayer){
        lGO.layer = lLayer;
        Transform lT = lGO.transform;
        for (int i=0;i<lT.childCount;i++)
        {
            ForceLayer(lT.GetChild(i).gameObject, lLayer);
        }
    }
    public static void DestroyChildren(GameObject lGO){
        DestroyChildren( lGO.transform );
    }
    
    public static void DestroyChildren(Transform lTransform){
		if( lTransform != null && lTransform.childCount > 0)
		{
            Transform lTemp = null;
            GameObject lGOtemp = null;

			for(int i = lTransform.childCount - 1; i >= 0; i--)
			{
                lTemp = lTransform.GetChild(i);
                if(lTemp != null)
                {
                    lGOtemp = lTemp.gameObject;
                    // Destroy only takes effect at the end of the frame, so the child is hidden
                    // now and unparented, which makes childCount stop counting it at once.
                    lGOtemp.SetActive( false );
                    lTemp.parent = null;
                    UnityEngine.Object.Destroy(lGOtemp);
                }
			}
		}
	}
    public static void DestroyImmediateChildren(GameObject lGO){
        DestroyImmediateChildren(lGO.transform);
    }
    public static void DestroyImmediateChildren(Transform lTransform){
		if( lTransform != null && lTransform.childCount > 0)
		{
            Transform lTemp = null;
            GameObject lGOtemp = null;

			for(int i = lTransform.childCount - 1; i >= 0; i--)
			{
                lTemp = lTransform.GetChild(i);
                if(lTemp != null)
                {
                    lGOtemp = lTemp.gameObject;
                    lGOtemp.SetActive( false );
                    lTemp.parent = null;
                    // Destroys the child at once rather than at the end of the frame.
                    UnityEngine.Object.DestroyImmediate(lGOtemp);
                }
			}
		}
	}
    /// <summary>
    /// Affects only direct children, setting them active when lShow is true and inactive when
    /// false.
    /// </summary>
    public static void HideChildren(Transform lTransform, bool lShow){
		if( lTransform != null && lTransform.childCount > 0)
		{
            Transform lTemp = null;

			for(int i = lTransform.childCount - 1; i >= 0; i--)
			{
                lTemp = lTransform.GetChild(i);
                if(lTemp != null)
                {
                    lTemp.gameObject.SetActive(lShow);
                }
			}
		}
	}

    public static void ReplaceGameObject(GameObject lStart, GameObject lReplacement)
    {
        Transform transStart = lStart.transform;
        Transform transEnd = lReplacement.transform;

        // Only the name and the local pose are copied; lReplacement keeps its own parent, so these
        // values apply relative to that parent.
        transEnd.name = transStart.name;
        transEnd.localPosition = transStart.localPosition;
        transEnd.localScale = transStart.localScale;
        transEnd.localRotation = transStart.localRotation;

        Transform TempT;
        for (int i = transStart.childCount - 1; i >= 0; i--)
        {
            TempT = transStart.GetChild(i);
            // Reparenting keeps each child's world pose.
            TempT.parent = transEnd;
        }

        // lStart is removed at the end of the frame, after its children have moved out.
        UnityEngine.Object.Destroy(lStart);
    }

    //If we want to get the "ghetto" game object path... what a stupid thing...
    public static string GameObjectPath(GameObject lObject)
    {
        string strPath = lObject.name;

        Transform the_parent = lObject.transform.parent;
        if (the_parent != null)
        {
            // Prepends each ancestor except the root; the lines below then add the root. For
            // example, C under B under root A gives B/C here and A/B/C at the end, while a
            // parentless object yields just its name.
            while (the_parent.parent != null)
            {
                strPath = string.Format("{0}/{1}", the_parent.name, strPath);
                the_parent = the_parent.parent;
            }
        }

		if( the_parent == null )
			strPath = string.Format( "{0}", strPath );
		else
			strPath = string.Format("{0}/{1}", the_parent.name, strPath);
        
        return strPath;
    }
}
