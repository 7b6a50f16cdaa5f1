using System;
using System.Collections.Generic;


namespace Models
{
    /// <summary>
    /// Observable, so bound views update when recipients are added or removed.
    /// </summary>
    public class RecieverList : System.Collections.ObjectModel.ObservableCollection<Reciever>
    {
        public RecieverList():base()
        {

        }        
    }

    /// <summary>
    /// Compares recievers by their header text.
    /// </summary>
    public class RecieverComparer : IEqualityComparer<Reciever>
    {
        /// <summary>
        /// Recipients are equal when their email texts match exactly, case-sensitive. A null on
        /// either side, even on both, counts as unequal. Header must be non-null on both objects.
        /// </summary>
        public bool Equals(Reciever x, Reciever y)
        {
            //Check whether one of the compared objects is null.
            if (Object.ReferenceEquals(x, null) || Object.ReferenceEquals(y, null))
            {
                return false;
            }

            //Check whether the header texts are equal.
            return x.Header.Text == y.Header.Text;
        }

        // If Equals() returns true for a pair of objects
        // then GetHashCode() must return the same value for these objects.

        public int GetHashCode(Reciever reciever)
        {
            //Check whether the object is null
            if (Object.ReferenceEquals(reciever, null)) 
            {
                // A null recipient hashes to 0, the same as a recipient whose text is null.
                return 0;
            }

            //Get hash code for the header text if it is not null.
            int hashText = reciever.Header.Text == null ? 0 : reciever.Header.Text.GetHashCode();

            return hashText;
        }
    }
}
