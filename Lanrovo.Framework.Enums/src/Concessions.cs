/*
 * Nests the FulFillmentType enumeration in an empty class; an unset FulFillmentType defaults to
 * NotProvided.
 */
namespace Lanrovo.Framework.Enums
{
    public class Concessions
    {
        public enum FulFillmentType
        {
            NotProvided,
            DeliveryToSeat,
            IAmHere,
            WalkUp
        }

        public Concessions()
        {
        }
    }
}
