/*
 * Serializable named float score with a change factor; the value starts at zero.
 */
using System; 
using UnityEngine; 
namespace AIDesigner 
{ 
    [Serializable]
    public class CustomScore
    { 
        public string varName = ""; 
        public float baseChangeFactor; 
        public float varFloat=0;
    }
}
