/*
 * Holds a single int in a mutable reference-type object.
 */
namespace CultureLib
{
    class CIntBox
    {
        public int m_intNumber;

        public CIntBox(int num)
        {
            m_intNumber = num;
        }
    }
}
