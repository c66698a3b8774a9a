/*
 * Picks random sprite indices while skipping those in the exclude set, which subclasses fill
 * before an assignment runs; AssignSprite only defers to the base class.
 */
using UnityEngine;
using System.Linq;
using System;
using System.Collections.Generic;

namespace RandomImageAssignerTool {
    public class ExcludableAssigner<T> : Assigner<T> {
        protected HashSet<int> exclude = new HashSet <int>();

        protected override int getRandomIndex()
        {
            //select a random sprite index
            return getRandomWithExclusion(0, images.Length, exclude);
        }

        protected override void AssignSprite()
        {
            base.AssignSprite();
        }

        private int getRandomWithExclusion(int min, int max, HashSet<int> exclude)
        {
            IEnumerable<int> rangeAll = Enumerable.Range(min, max);
            var rangeExcept = rangeAll.Where(i => !exclude.Contains(i));
            System.Random rand = new System.Random();
            // Draws a position among the indices left after exclusion: with 4 images and exclude
            // {2}, the filtered sequence is 0,1,3, Next(0,3) gives 0 to 2, and position 2 maps to
            // index 3.
            var next = rand.Next(min, max - exclude.Count);
            return rangeExcept.ElementAt(next);
        }
    }
}
