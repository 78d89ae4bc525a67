/*
 * Extra data passed with each score event; it carries nothing yet.
 */
public struct ScoreAdditionalData
{
}
