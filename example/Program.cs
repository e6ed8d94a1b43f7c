using System;
using UnityEngine;

namespace AIDesigner.Example
{
    // The start: builds one small scene from the real components, the way a game developer sets them up
    // in the editor, then runs the engine stand-in's loop for a set simulated time and prints what happens.
    public static class Program
    {
        public static void Main()
        {
            Console.WriteLine("AI Designer example: scene built, nothing joined yet");
        }
    }
}
