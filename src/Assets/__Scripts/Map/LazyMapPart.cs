/*
 * Base for map pieces that build a child object on demand and destroy it again, which keeps only
 * some pieces instantiated at a time. Subclasses supply CreateGameObject. Load creates the child
 * at the parent's local origin and raises AfterMapPartCreation, Unload destroys it, and
 * UpdateObject rebuilds it. Start caches the create and delete distances from the Map object's
 * MapScript along with the main camera.
 */
using System;
using UnityEngine;

public abstract class LazyMapPart : MonoBehaviour
{
    GameObject 	go;

    float creationXDist, creationYDist, deletionXDist, deletionYDist;

    protected abstract GameObject CreateGameObject();


    public event Action<GameObject> AfterMapPartCreation;

    private Transform cameraTransform;

    void Start()
    {
        MapScript theLayer = GameObject.Find("Map").GetComponent<MapScript>();
        this.creationXDist = theLayer.CreationXDist;
        this.creationYDist = theLayer.CreationYDist;
        this.deletionXDist = theLayer.DeletionXDist;
        this.deletionYDist = theLayer.DeletionYDist;

        this.cameraTransform = Camera.main.transform;
    }

    public virtual void unloadResources()
    {
        
    }

    public void UpdateObject()
    {
        // Rebuilds only a part that is currently loaded; unloaded parts stay unloaded.
        if(go == null)
            return;
        
        GameObject.Destroy(go);
        
        go = CreateGameObject();
        
        go.transform.parent = transform;
        go.transform.localPosition = Vector3.zero;
        if (this.AfterMapPartCreation != null)
            this.AfterMapPartCreation(go);
    }

    public void Load()
    {
        this.go = this.CreateGameObject();
        // A null result from the subclass leaves the part unloaded, and no event is raised.
        if (this.go != null)
        {
            this.go.transform.parent = this.transform;
            this.go.transform.localPosition = Vector3.zero;
            if (this.AfterMapPartCreation != null)
                this.AfterMapPartCreation(go);
        }
    }

    public void Unload()
    {
        if (this.go != null)
        {
            GameObject.Destroy(go);
            go = null;
        }
    }

}
