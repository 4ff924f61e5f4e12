using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Spoke.Contents
{
    /// <summary>
    /// Parents' gate: asks for three digits written in words ("three, seven, one") to be tapped
    /// in order. The answer is given after the third tap.
    /// Scene fields: panel (GameObject of the gate, hidden until Show), question (Text for the
    /// digits in words). Wiring: each digit button's onClick calls OnClickedNumber(digit), the
    /// close button's calls OnClickedClose().
    /// </summary>
    public class ChildlockManager : MonoBehaviour
    {
        [SerializeField]
        GameObject panel;
        [SerializeField]
        Text question;

        static readonly string[] WORDS = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };
        const int COUNT = 3;

        System.Random random = new System.Random();
        List<int> answer = new List<int>();
        List<int> input = new List<int>();
        Action<bool> callback;

        void Awake()
        {
            panel.SetActive(false);
        }

        void OnDestroy()
        {
            panel = null;
            question = null;
            callback = null;
        }

        /// <summary>
        /// Opens the gate; callback(true) only when passed, false when failed or closed.
        /// </summary>
        public void Show(Action<bool> callback)
        {
            this.callback = callback;

            answer.Clear();
            input.Clear();
            var words = new List<string>();
            for (int i = 0; i < COUNT; i++)
            {
                int number = random.Next(10);
                answer.Add(number);
                words.Add(WORDS[number]);
            }
            question.text = string.Join(", ", words);

            panel.SetActive(true);
        }

        public void OnClickedNumber(int number)
        {
            if (callback == null) return;

            input.Add(number);
            if (input.Count < COUNT) return;

            bool passed = true;
            for (int i = 0; i < COUNT; i++)
            {
                if (input[i] != answer[i]) passed = false;
            }
            Answer(passed);
        }

        public void OnClickedClose()
        {
            Answer(false);
        }

        void Answer(bool passed)
        {
            panel.SetActive(false);

            // Cleared first, so the answer is given once.
            var cbk = callback;
            callback = null;
            if (cbk != null) cbk(passed);
        }
    }
}
