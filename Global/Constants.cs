/*
 * Two integer constants bound a pension-entitled range, from 21 to 67.
 */
namespace Global
{
    public class Constants
    {
        public const int BeginPensioenGerechtigd = 21;
        public const int EindPensioenGerechtigd = 67;
    }
}
