/*
 * Answers yes-or-no questions about a Vector3 position with fixed values: each virtual method
 * ignores its argument and returns a hard-coded true or false. The class keeps no fields and no
 * shared state, so the methods can be called in any order and any number of times with the same
 * result. A subclass may override any single method to base the answer on the position, while the
 * rest keep the constant answers written here.
 */
using UnityEngine;

namespace AIDesigner
{
    /// <summary>
    /// Adds only overridable checks on top of Base and uses none of its members here, so an
    /// instance holds no state of its own.
    /// </summary>
    public class MovementEvents : Base
    {
        /// <summary>
        /// Returns false for every input, including Vector3.zero, Vector3.positiveInfinity or NaN
        /// coordinates, because the position is never read.
        /// </summary>
        public virtual bool CheckPosition01 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition02 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition03 (Vector3 position)
        {
            return false;
        }

        /// <summary>
        /// Returns true no matter the position, so for a given argument CheckPosition03 and
        /// CheckPosition04 always disagree: with (0, 0, 0), 03 gives false and 04 gives true.
        /// </summary>
        public virtual bool CheckPosition04 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition05 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition06 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition07 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition08 (Vector3 position)
        {
            return true;
        }

        /// <summary>
        /// False, like its neighbours 01 to 03, whatever the position; an override here changes
        /// only this one answer.
        /// </summary>
        public virtual bool CheckPosition09 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition10 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition11 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition12 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition13 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition14 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition15 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition16 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition17 (Vector3 position)
        {
            return true;
        }

        /// <summary>
        /// Another constant false, while the checks on either side of it return true.
        /// </summary>
        public virtual bool CheckPosition18 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition19 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition20 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition21 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition22 (Vector3 position)
        {
            return true;
        }

        /// <summary>
        /// Reports that a path exists for any position, even one far from anything, since the
        /// argument is never used in the result; an override is needed for a real answer.
        /// </summary>
        public virtual bool DoesPathExist (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition23 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition24 (Vector3 position)
        {
            return true;
        }

        /// <summary>
        /// The numbering goes on from the methods before DoesPathExist, and the value here is false
        /// for any input.
        /// </summary>
        public virtual bool CheckPosition25 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition26 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition27 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition28 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition29 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition30 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition31 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition32 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition33 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition34 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition35 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition36 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition37 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition38 (Vector3 position)
        {
            return true;
        }

        /// <summary>
        /// Returns false whatever coordinates are passed; by itself the result says nothing about
        /// the position.
        /// </summary>
        public virtual bool CheckPosition39 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition40 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition41 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition42 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition43 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition44 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition45 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition46 (Vector3 position)
        {
            return false;
        }

        /// <summary>
        /// Returns true for any position, so an override that wants to reject positions must supply
        /// its own test.
        /// </summary>
        public virtual bool CheckPosition47 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition48 (Vector3 position)
        {
            return true;
        }

        public virtual bool CheckPosition49 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition50 (Vector3 position)
        {
            return false;
        }

        public virtual bool CheckPosition51 (Vector3 position)
        {
            return true;
        }

        /// <summary>
        /// The last check in the class also returns true without reading its position.
        /// </summary>
        public virtual bool CheckPosition52 (Vector3 position)
        {
            return true;
        }
    }
}
