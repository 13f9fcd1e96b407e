/*
 * Defines two search modes as enum values: StartsWith and Contains.
 */
namespace Model {
    public enum SearchMode {
        StartsWith,
        Contains
    }
}
