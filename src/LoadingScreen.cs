/*
 * Holds one persistent loading image that Show turns on before a scene load. Update turns it off
 * on any frame with no level loading, so it stays up only while a load runs. Later copies destroy
 * themselves.
 */
using UnityEngine;

public class LoadingScreen : MonoBehaviour
{
    public static LoadingScreen Instance;
    public GameObject LoadingScreenImage;

	public virtual void Awake()
	{
		//Placed in Awake, otherwise InstanceExists will return 0.
        LoadingScreenImage = GameObject.Find("ImgLoadingScreen");

		if (Instance)
        {
            Destroy(gameObject);
			Hide();
            return;
        }
		else
		{
        	Instance = this;
			Instance.LoadingScreenImage.SetActive(false);
        	DontDestroyOnLoad(this);
		}
		
	}

	public virtual void Update()
	{
		if (!Application.isLoadingLevel)
			Hide();
	}

    public static void Show()
    {
        if (!InstanceExists())
            return;
		
        Instance.LoadingScreenImage.SetActive(true);
    }

    public static void Hide()
    {
        if (!InstanceExists())
            return;

        Instance.LoadingScreenImage.SetActive(false);
    }

    public static bool InstanceExists()
    {
        // Uses Unity's object-to-bool conversion, so a destroyed instance counts as absent.
        return Instance;
    }
	
}
