/*
 * Lets the player rub dust off an image. Each touch inside the dust object's bounds becomes a
 * pixel position on a width×height mask. After the camera renders, OnPostRender draws the eraser
 * material at that position into the camera's render texture, which the dust material samples as
 * _MaskTex. The mask is then read back. Once the share of non-transparent pixels reaches
 * percent_to_show, CameraObject.Open is called and Update fades the dust's _Alpha from 1 to 0.
 * Start runs Init and then lowers the threshold to 0.6.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class MaskCamera: MonoBehaviour
{
    private CameraObject m_CameraObject;
    public GameObject      dust; //gameobject where dust is rendered
    public Material eraser_material; //material for cutting hole in dust
    [SerializeField] private int width = 100; //dust image width
    [SerializeField] private int height = 75; //dust image height

    private Camera           mask_camera;
    /// <summary>
    /// Set by Init so the next OnPostRender clears the mask to transparent once; later holes build
    /// up on top of it.
    /// </summary>
    private bool             clear_gl; // clear gl buffers

    private Rect             screen_rect; //screen in world coordinates
    private Vector2?         newHolePosition; //position where to make whole in image (null if no tap)
    private bool             image_shown = false; //true if image is shown
    private bool             image_showing = false; //true if showing image process
    private float            cur_time;
    private float            percent_to_show = 0.9f;
    private float            showing_time = 1f;
    private RenderTexture    render_texture;
    private Texture2D        textureClone;
    private Renderer         dustRenderer;

    public bool IsImageShown
    {
        get { return image_shown; }
    }

    void Awake()
    {
        mask_camera = GetComponent<Camera>();

        m_CameraObject = GetComponent<CameraObject>();
        dustRenderer = dust.GetComponent<Renderer>();

        // This is a static event, so OnDestroy must remove the handler or touches would still
        // reach a destroyed component.
        EasyTouch.On_TouchDown += OnClick;
    }

    void OnDestroy()
    {
        EasyTouch.On_TouchDown -= OnClick;
    }

    void Start()
    {
        Init();
        SetPercentToShow(0.6f);
    }

    public void Init()
    {
        mask_camera.enabled = true;


        // The camera's target texture is the mask that CutHole draws into and reads back, and that
        // the dust material samples.
        render_texture = mask_camera.targetTexture;

        // Bounds are in world space, matching the world point that OnClick gets from the GUI
        // camera.
        Bounds b = dustRenderer.bounds; //dust game object bounds
        screen_rect.x = b.min.x;
        screen_rect.y = b.min.y;
        screen_rect.width = b.size.x;
        screen_rect.height = b.size.y;

        dustRenderer.material.SetFloat("_Alpha", 1f);
        dustRenderer.material.SetTexture("_MaskTex", render_texture);
        image_showing = false;
        image_shown = false;
        clear_gl = true;
        newHolePosition = null;
    }

    public void Release()
    {
        mask_camera.enabled = false;
        image_showing = false;
        image_shown = false;
    }

    public void SetPercentToShow(float value)
    {
        percent_to_show = value;
    }

    public void ShowImage()
    {
        image_showing = true;
        image_shown = false;
        cur_time = 0f;
    }

    public void OnClick(Gesture gesture)
    {
        // Cleared on every touch, so only a touch inside the dust while it is still covered leaves
        // a position for OnPostRender.
        newHolePosition = null;
        if(!image_showing && !image_shown)
        {
            Vector2 p = MiniGameClearing.instance.guiCamera.ScreenToWorldPoint(gesture.position);
            Rect r = screen_rect;
            // Example: a rect with xMin 0 and width 10, a tap at x 5 and a width of 100 give x 50;
            // the y axis maps the same way onto height.
            if(r.Contains(p))
            {
                //convert tap position from dust coordinates to image coordinates
                newHolePosition = new Vector2(width*(p.x - r.xMin)/r.width, height*(p.y - r.yMin)/r.height);
            }
        }
    }

    public void Update()
    {
        if(!image_showing && !image_shown)
        {
           
        }
        else if(image_showing)
        {
            cur_time += Time.deltaTime;
            // Lerp clamps its factor, so alpha goes from 1 to 0 over showing_time (1 s) and then
            // stays at 0.
            dustRenderer.material.SetFloat("_Alpha", Mathf.Lerp(1.0f, 0.0f, cur_time/showing_time));
            if(cur_time >= showing_time)
            {
                image_showing = false;
                image_shown = true;
            }
        }
    }

    /// <summary>
    /// Counts the pixels whose alpha is not zero and divides by the pixel count; with 100×75 = 7500
    /// pixels, 4500 such pixels give 0.6.
    /// </summary>
    float CleaningPercent(Texture2D texture)
    {
        int count = 0;
        for(int i = 0; i < width; i++)
        {
            for(int j = 0; j < height; j++)
            {
                if(texture.GetPixel(i,j).a != 0.0f) count++;
            }
        }
        return (float) count/(width*height);
    }

    public void OnPostRender()
    {
        if(!image_shown && !image_showing)
        {
            if(clear_gl)
            {
                clear_gl = false;
                GL.Clear(false, true, new Color(0,0,0,0));
            }
            
            if(newHolePosition != null)
            {
                Texture2D t = CutHole(new Vector2(width, height), (Vector2) newHolePosition);

                // Reaching the threshold opens the camera object and starts the fade; from then on
                // OnClick and this block stop acting because image_showing is true.
                if(CleaningPercent(t) >= percent_to_show)
                {          
                    m_CameraObject.Open();
                    ShowImage();

                }
                Destroy(t);
            }               
        }
    }

    //Render an image and cut a hole in the texture, returns result image
    private Texture2D CutHole(Vector2 imageSize, Vector2 imageLocalPosition)
    {
        Rect myUVCoords = new Rect(0, 0, 1, 1);                   
        // GL.LoadOrtho maps 0..1 onto the viewport, so the quad is the eraser texture's pixel size
        // as a fraction of the mask, centred on the tap. At (50, 37.5), a 20×20 eraser on a 100×75
        // mask spans x 0.4..0.6 and y about 0.367..0.633.
        Rect imageRect = new Rect((imageLocalPosition.x-0.5f*eraser_material.mainTexture.width)/imageSize.x,
                                  (imageLocalPosition.y-0.5f*eraser_material.mainTexture.height)/imageSize.y,
                                  eraser_material.mainTexture.width/imageSize.x, 
                                  eraser_material.mainTexture.height/imageSize.y); 

        GL.PushMatrix();
        GL.LoadOrtho();
        for (int i = 0; i < eraser_material.passCount; ++i) 
        { 
            eraser_material.SetPass(i);
            GL.Begin(GL.QUADS);
            GL.Color(Color.white);                
            GL.TexCoord2(myUVCoords.xMin, myUVCoords.yMax);  GL.Vertex3(imageRect.xMin, imageRect.yMax, 0);
            GL.TexCoord2(myUVCoords.xMax, myUVCoords.yMax);  GL.Vertex3(imageRect.xMax, imageRect.yMax, 0);                
            GL.TexCoord2(myUVCoords.xMax, myUVCoords.yMin);  GL.Vertex3(imageRect.xMax, imageRect.yMin, 0);
            GL.TexCoord2(myUVCoords.xMin, myUVCoords.yMin);  GL.Vertex3(imageRect.xMin, imageRect.yMin, 0);       
            GL.End();
        }
        GL.PopMatrix();

        // ReadPixels reads from the active render texture, so it is set first and reset after; the
        // read starts at the bottom-left corner and covers width×height.
        RenderTexture.active  = render_texture;
        Texture2D t = new Texture2D(width, height);
        t.ReadPixels(new Rect(0, 0, width, height), 0, 0);            
        t.Apply(false);
        t.Compress(false);
        RenderTexture.active  = null;

        return t;
    }
}
