using UnityEngine;
using UnityEngine.UI;

namespace RandomImageAssignerTool
{
    /// <summary>
    /// This script will assign a random image to the attached sprite component, as set up
    /// by the RandomImageSet component.
    /// </summary>
    public class Assigner<T> : MonoBehaviour
    {
        public AssignTrigger triggerOnEvent;
        public Sprite[] images;


        protected virtual void Start()
        {
            if (triggerOnEvent == AssignTrigger.Start)
            {
                AssignSprite();
            }
        }

        protected virtual void OnEnable()
        {
            if (triggerOnEvent == AssignTrigger.OnEnable)
            {
                AssignSprite();
            }
        }

        /// <summary>
        /// Assign one of the media to the attached component.
        /// </summary>
        protected virtual void AssignSprite()
        {
            if (typeof(T) == typeof(SpriteRenderer))
            {
                //change sprite to source
                this.GetComponent<SpriteRenderer>().sprite = images[getRandomIndex()];
            }
            else if (typeof(T) == typeof(Image))
            {
                //change sprite to source
                this.GetComponent<Image>().sprite = images[getRandomIndex()];
            }
            else if( typeof(T) == typeof(RawImage))
            {
                //change sprite to source
                this.GetComponent<RawImage>().texture = images[getRandomIndex()].texture;
            }
        }

        protected virtual int getRandomIndex()
        {
            //select a random source
            return Random.Range(0, images.Length);
        }
    }
}
