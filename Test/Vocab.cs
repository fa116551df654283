/*
 * One word pair: jp from a list line's first field, fr from its second.
 */
using System;

namespace Test
{
    public class Vocab
    {
        public String fr;
        public String jp;
        public int ligne;
       
    }
}
