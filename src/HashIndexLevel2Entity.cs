namespace PharmacyTermDictionary
{
    class HashIndexLevel2Entity : HashIndexEntity
    {
        public HashIndexLevel2Entity()
        {
            // Same word count and key index as level 1; only the level differs.
            _iLevel = 2;
            _iNumOfWords = 4;
            _iLongestKeyIndex = 0;
        }
    }
}
