// Stand-in for Unity's UI package (UnityEngine.UI), written from the scripts' calls: state only.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
    }

    public class Image : Behaviour
    {
        float fill = 1;
        /// <summary>Kept between 0 and 1, as Unity does.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }
}
