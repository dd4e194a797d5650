/*
 * Sets the inherited index fields for level zero, and its Update does nothing and returns false.
 */
namespace PharmacyTermDictionary
{
    class HashIndexLevel0Entity : HashIndexEntity
    {
        public HashIndexLevel0Entity()
        {
            _iLevel = 0;
            _iNumOfWords = 2;
            _iLongestKeyIndex = 0;
        }

        public override bool Update()
        {
            //Do nothing
            return false;
        }

    }


}
