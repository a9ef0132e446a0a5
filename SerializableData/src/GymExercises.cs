/*
 * Gym exercise kinds numbered 0 to 4; NR_OF_GYM_EXERCISES gets value 5, their count.
 */
using ProtoBuf;

namespace SerializableData
{
    public enum GymExercises
    {
        CONTROL,
        DEXTERITY,
        FOCUS,
        ENDURANCE,
        TRICKS,
        NR_OF_GYM_EXERCISES
    }
}
