namespace PharmacyTermDictionary
{
    class HashIndexLevel1Entity : HashIndexEntity
    {
        public HashIndexLevel1Entity()
        {
            // Only _iLevel differs from the level 2 entity; both use four words.
            _iLevel = 1;
            _iNumOfWords = 4;
            _iLongestKeyIndex = 0;
        }
    }
}
