/*
 * Holds the inspector-edited data for one quiz question: a title and two question lines with the
 * rects they are drawn in, an intro dialog, four answers each paired with its own dialog list, the
 * accepted answers, and the cash and reward for a correct reply.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class QuizzQuestionsBuilder{
    public enum Answers{AnswerA,AnswerB,AnswerC,AnswerD}
    public enum Rewards{Potion, RunAway, HealthUpgrade,AttackUpgrade}

    public string Title = "Question ";
    public string QuestionLine1;
    public string QuestionLine2;

    public Rect Line1Rect;
    public Rect Line2Rect;
    public List<DialogBuilder> IntroDialog = new List<DialogBuilder>();
    
    /// <summary>
    /// An array, so a question can accept more than one of the four answers as correct.
    /// </summary>
    public Answers[] CorrectAnswers;
    public QuizzAnswersBuilder AnswerA;
    public QuizzAnswersBuilder AnswerB;
    public QuizzAnswersBuilder AnswerC;
    public QuizzAnswersBuilder AnswerD;

    public List<DialogBuilder> AnswerDialogA = new List<DialogBuilder>();
    public List<DialogBuilder> AnswerDialogB = new List<DialogBuilder>();
    public List<DialogBuilder> AnswerDialogC = new List<DialogBuilder>();
    public List<DialogBuilder> AnswerDialogD = new List<DialogBuilder>();
    
    public int CorrectAnswerCash;
    public Rewards Reward;
}
