/*
 * Holds the game's audio sources and plays them through a static Instance set in Awake. Every
 * effect method returns early while IsSoundOn is false and plays its clip once, with looping
 * turned off. BGM loops instead, and is started and stopped by PlayBGM, StopBGM and SetBGMOnOff.
 */
using UnityEngine;

public class LHUnitySoundPlayer : MonoBehaviour
{
	public static LHUnitySoundPlayer Instance;

	public bool IsSoundOn;
	public bool IsBGMOn;

    public AudioSource BGM;
	public AudioSource PickUp;
	public AudioSource SetDown;
    public AudioSource CantMove;
	public AudioSource ColorChange;
	public AudioSource RayRotation;
    public AudioSource MultipleRayRotation;
    public AudioSource ReflectorRotation;
    public AudioSource GrowUp1;
    public AudioSource GrowUp2;
    public AudioSource GrowUp3;
    public AudioSource GrowUp4;
	public AudioSource MenuClick;
	public AudioSource Clear;
	public AudioSource BlockComplete;

#region Callback Function
	void Awake()
	{
		// Each Awake overwrites Instance, so the last object to wake is the one every caller
		// reaches.
		Instance = this;
		IsSoundOn = true;
        IsBGMOn = true;
	}
#endregion


#region
    public void PlayBGM()
    {
        // Looping is set on every call, so this holds whatever the source was configured with.
        BGM.loop = true;
        BGM.Play();
    }
    public void StopBGM()
    {
        BGM.Stop();
    }
	public void PlayPickUp()
	{
		if (IsSoundOn == false)
			return;
			
		PickUp.loop = false;	
		PickUp.Play();
	}
	public void PlaySetDown()
	{
		if (IsSoundOn == false)
			return;
			
		SetDown.loop = false;	
		SetDown.Play();
	}
    public void PlayCantMove()
    {
		if (IsSoundOn == false)
			return;
			
        CantMove.loop = false;	
		CantMove.Play();
    }
	public void PlayColorChange()
	{
		if (IsSoundOn == false)
			return;
			
		ColorChange.loop = false;	
		ColorChange.Play();
	}
	public void PlayRayRotation()
	{
		if (IsSoundOn == false)
			return;
			
		RayRotation.loop = false;	
		RayRotation.Play();
	}
	/// <summary>
	/// Picks a clip by unit type. Types with no case play nothing, and the direction is used only
	/// for GrowSpread.
	/// </summary>
	public void PlayRotation(eUnitType unitType, eUnitDirection unitDirection)
	{
		if (IsSoundOn == false)
			return;

        switch (unitType)
        {
            case eUnitType.ColorRay:
                RayRotation.loop = false;
                RayRotation.Play();
                break;
            case eUnitType.MultipleColorSpread:
                MultipleRayRotation.loop = false;
                MultipleRayRotation.Play();
                break;
			case eUnitType.ColorChange:
        		ColorChange.loop = false;
        		ColorChange.Play();
				break;
			case eUnitType.Reflector:
				ReflectorRotation.loop = false;
				ReflectorRotation.Play();
				break;
			case eUnitType.GrowSpread:
				// Each direction has its own clip, such as Top giving GrowUp2. Any other direction
				// also falls back to GrowUp2.
				switch (unitDirection)
				{
					case eUnitDirection.Left:
						GrowUp1.loop = false;	
						GrowUp1.Play();
						break;
					case eUnitDirection.Top:
						GrowUp2.loop = false;	
						GrowUp2.Play();
						break;
					case eUnitDirection.Right:
						GrowUp3.loop = false;	
						GrowUp3.Play();
						break;
					case eUnitDirection.Bottom:
						GrowUp4.loop = false;	
						GrowUp4.Play();
						break;
					default:
						GrowUp2.loop = false;	
						GrowUp2.Play();
						break;	
				}
				break;
        }
	}
	public void PlayClear()
	{
		if (IsSoundOn == false)
			return;
			
		Clear.loop = false;	
		Clear.Play();
	}
	public void PlayBlockComplete()
	{
		if (IsSoundOn == false)
			return;
			
		BlockComplete.loop = false;	
		BlockComplete.Play();
	}
	public void PlayMenuClick()
	{
		if (IsSoundOn == false)
			return;
			
		MenuClick.loop = false;	
		MenuClick.Play();
	}
	/// <summary>
	/// Changes only the flag, so clips already playing continue and only later calls are skipped.
	/// </summary>
	public void SetSoundOnOff(bool flag)
	{
		IsSoundOn = flag;
	}
	/// <summary>
	/// Unlike the effects, the BGM reacts right away. Calling this with true while the BGM is
	/// playing starts it again from the beginning.
	/// </summary>
	public void SetBGMOnOff(bool flag)
	{
		IsBGMOn = flag;
		if (flag == true)
		{
			BGM.Play();
		}
		else
		{
			BGM.Stop();
		}
	}
#endregion
}
