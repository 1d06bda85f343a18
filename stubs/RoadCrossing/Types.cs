// Stands in for the Road Crossing game kit: RoadCrossing.Types.TouchFunction (the inspector data of RCGBlock) and the RoadCrossing namespace.
namespace RoadCrossing
{
}

namespace RoadCrossing.Types
{
    [System.Serializable]
    public class TouchFunction
    {
        public string targetTag = "Player";   // the tag of the object whose function is called
        public string functionName = "";      // the method reached by SendMessage
        public float functionParameter = 0;   // the value sent with it
    }
}
