/*
 * Serializable record pairing an answer's text with its screen rect, cursor position and answer
 * value.
 */
using UnityEngine;

[System.Serializable]
public class QuizzAnswersBuilder
{
    public string                   AnswerString;
    public Rect                     Rect4Answer;
    public Vector2                  Pos4Cursor;
    public QuizzQuestionsBuilder.Answers Answer;
}
