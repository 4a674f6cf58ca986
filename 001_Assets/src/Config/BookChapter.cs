using System.Collections.Generic;

namespace Config
{
    // A chapter of the book and its turns.
    public class BookChapter : BookItem
    {
        public TurnChapter chapter;
        public List<BookTurn> turns = new List<BookTurn>();
    }
}
