/*
 * Shared static state: Main fills the four settings from config.cfg, the word list and its copy,
 * and seconds from the list's ###time line.
 */
using System;
using System.Collections;

namespace Test
{
    public static class ProgConf
    {
      

        public static ArrayList vocabAL = new ArrayList();
        public static ArrayList vocabALCopy = new ArrayList();
        public static String outputFile = "";
        public static String inputFile = "";
        public static String lang1 = "";
        public static String lang2 = "";

        public static int seconds = 0;
        public static int number=0;

    }
}
