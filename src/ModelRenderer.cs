/*
 * Loads the named saved model into this object's ModelChunk at start, with or without a collider
 * update.
 */
using UnityEngine;

public class ModelRenderer : MonoBehaviour {
	// mesh stuff
	public string modelName;
	private ModelChunk c;
	public bool collision;

	void Start(){
		Init(modelName, collision);
	}

	public void Init(string modelName, bool collision){
		this.modelName = modelName;
		this.collision = collision;
		c = gameObject.GetComponent<ModelChunk>();
		c = ModelSerializer.LoadModelInRenderer(c, modelName, collision);
	}
}
