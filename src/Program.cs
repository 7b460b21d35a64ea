namespace Sudoku
{
#if WINDOWS || XBOX
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        static void Main(string[] args)
        {
            using (CouplesSudoku game = new CouplesSudoku())
            {
                game.Run();
            }
        }
    }
#endif
}
