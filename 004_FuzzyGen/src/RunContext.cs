/*
 * Declares the three run contexts as enum values.
 */
namespace FuzzyGen
{
    public enum RunContext{ SIMULINK, TELRETIA, WIN }
}
