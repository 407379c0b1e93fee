using UnityEngine;

public class FramesAnimation1 : MonoBehaviour {

	public static FramesAnimation1 Instance;
	/// <summary>
	/// AnimationState
	/// NONE - Animation has stopped
	/// PLAYING - Animation is playing
	/// paused - Animation is paused
	/// </summary>
	public enum AnimationState {NONE,PLAYING,PAUSED};
	/// <summary>
	/// Texture2D array stores all the required textures for creating the animation.
	/// Make use of "Texture packer - SpriteSheet" to pack all the textures in a single image. 
	/// While packing, make sure that the textures are in a sequence
	/// </summary>
	public Texture2D[] textureArray;
	/// <summary>
	/// Renderer delegate to change the texture in frame
	/// </summary>
	public Renderer rendererDelegate;
	/// <summary>
	/// The current state of animation
	/// </summary>
	[HideInInspector]
	public AnimationState currentAnimationState;

	/// <summary>
	/// Index variable to hold the current texture index.
	/// Initial texture is 0- NONE;
	/// </summary>
	private int indexOfTexture = 0;
	/// <summary>
	/// Delay between animation. With this, you can increase/ decrease the time between the animation
	/// </summary>
	private float delayBetweenAnimation = 0.0f;
	/// <summary>
	/// Delay between loop.If doLoopAnimation is set to true, then you can use this property to have a breather
	/// before initiating the next loop in animation
	/// </summary>
	public float delayBetweenLoop = 0.0f;
	/// <summary>
	/// For performance purpose, it is suggested to use sharedMaterial. 
	/// If you would like to apply the animation separately on different objects which has a single common material,
	/// then disable this option.
	/// </summary>
	public bool useSharedMaterial = true;
	/// <summary>
	/// DoLoopAnimation - To enable the animation in infinte loop.
	/// When enabled, once the animation has been played, 
	/// it will be reinvoked infinitely.
	/// </summary>
	public bool doLoopAnimation = true;
	/// <summary>
	/// Ideal frame rate is 24 frames per second
	/// </summary>
	private float idealFrameRate = 1f/24f;
	/// <summary>
	/// Animation speed multiplier
	/// </summary>
	public float AnimationSpeed = 5;



	void Awake ()
	{
		// Only the first instance to wake becomes Instance; later ones leave the earlier reference
		// in place.
		if(Instance == null){
			Instance = this;
		}

	}

	/// <summary>
	/// When enabled - Initial texture set to the renderer and the animation is started
	/// </summary>
	void OnEnable()
	{
		// Uses material, which gives this renderer its own material instance, unlike the shared
		// path in SetTextureOfIndex.
		rendererDelegate.material.mainTexture = textureArray [0];
		// StartAnimation only runs from NONE, so stopping first makes every enable restart from
		// frame 0.
		StopAnimation ();
		StartAnimation ();
	}

	/// <summary>
	/// When disabled - Initial texture set to the renderer and the animation is stopped
	/// </summary>
	void OnDisable()
	{
		Debug.Log ("Frame 1");
		rendererDelegate.material.mainTexture = textureArray [0];
		StopAnimation ();
	}

	/// <summary>
	/// Animation process.
	/// This method invokes the animation process.
	/// Current texture index is stored to track how many textures has been changed.
	/// Once all the textures are used, then the animation is stopped.
	/// </summary>
	void AnimationProcess()
	{
		// Shows the current frame before advancing; at start frame 0 stays up for two delays, once
		// from RevertToInitialState and once here.
		SetTextureOfIndex ();
		indexOfTexture ++;
		// After the last frame the index wraps to 0; a looping animation schedules its next pass,
		// a one-shot deactivates its object, and OnDisable stops it so the next enable starts over.
		if (indexOfTexture == textureArray.Length) {
			indexOfTexture = 0;
			if (doLoopAnimation) {
				// A new loop waits the frame delay plus delayBetweenLoop before frame 0.
				Invoke ("AnimationProcess", delayBetweenAnimation + delayBetweenLoop);
			} else {
				gameObject.SetActive (false);
			}
		} else {
			Invoke ("AnimationProcess", delayBetweenAnimation);
		}
	}
	/// <summary>
	/// Starts the animation.
	/// Called initially to start the process of animation
	/// Calculates the delay between animation so that it produces
	/// 24 frames per second for smoothess.
	/// </summary>
	public void StartAnimation()
	{
		indexOfTexture = 0;
		if(currentAnimationState == AnimationState.NONE)
		{
			RevertToInitialState();
			// Per-frame delay is (1/24 × frame count) / AnimationSpeed; 10 frames at speed 5 gives
			// about 0.083 s, so one pass takes about 0.83 s.
			delayBetweenAnimation = (idealFrameRate * textureArray.Length)/AnimationSpeed;

			currentAnimationState = AnimationState.PLAYING;
			Invoke("AnimationProcess",delayBetweenAnimation);
		}
	}

	/// <summary>
	/// Pauses the animation.
	/// By using this, you can pause the animation
	/// </summary>
	public void PauseAnimation()
	{
		if(currentAnimationState == AnimationState.PLAYING)
		{
			CancelInvoke("AnimationProcess");
			currentAnimationState = AnimationState.PAUSED;
		}
	}

	/// <summary>
	/// Resumes the animation.
	/// If the animation is kept paused, then using this
	/// animation can be started from where it has been stopped
	/// </summary>
	public void ResumeAnimation()
	{
		// The IsInvoking check keeps a second pending call from being scheduled.
		if(currentAnimationState == AnimationState.PAUSED && IsInvoking("AnimationProcess") == false)
		{
			// Resumes after a full frame delay, not the time left when paused.
			Invoke("AnimationProcess", delayBetweenAnimation);
			currentAnimationState = AnimationState.PLAYING;
		}
	}

	/// <summary>
	/// Stops the animation.
	/// Animation is stopped with this
	/// </summary>
	public void StopAnimation()
	{
		if(currentAnimationState != AnimationState.NONE)
		{
			CancelInvoke("AnimationProcess");
			currentAnimationState = AnimationState.NONE;
		}
	}

	/// <summary>
	/// Reverts to initial state.
	/// It reset the texture to its initial position and invoke the
	/// texture set for that perticular renderer
	/// </summary>
	public void RevertToInitialState()
	{
		indexOfTexture = 0;
		SetTextureOfIndex ();
	}

	/// <summary>
	/// Sets the texture of index.
	/// "useSharedMaterial" variable is set to tru by default as it
	/// is more efficient as compared to disabling the option
	/// </summary>
	private void SetTextureOfIndex()
	{
		// sharedMaterial changes every renderer using that material; material changes only this
		// one.
		if (useSharedMaterial) {
			rendererDelegate.sharedMaterial.mainTexture = textureArray [indexOfTexture];
		} else {
			rendererDelegate.material.mainTexture = textureArray [indexOfTexture];
		}
	}


}
