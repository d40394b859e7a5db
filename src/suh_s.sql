-- suh_s.mdb: 과목마다 테이블 하나. sdan 단원, anae 내용, ayung 영역, asigim 월, asigiw 주, ayu 방법, ahak 학기
CREATE TABLE [국어] (sno INTEGER, sdan TEXT, anae TEXT, ayung TEXT, asigim INTEGER, asigiw INTEGER, ayu TEXT, ahak TEXT);
CREATE TABLE [과학] (sno INTEGER, sdan TEXT, anae TEXT, ayung TEXT, asigim INTEGER, asigiw INTEGER, ayu TEXT, ahak TEXT);
INSERT INTO [국어] VALUES
 (1, '1. 문학의 즐거움', '시 낭송하기', '듣기·말하기', 3, 3, '관찰 & 발표', '1'),
 (2, '1. 문학의 즐거움', '감상문 쓰기', '쓰기', 4, 1, '서술형', '1'),
 (3, '2. 설득하는 글', '논설문 쓰기', '쓰기', 5, 2, '논술형', '1'),
 (1, '4. 매체와 소통', '뉴스 비평하기', '매체', 9, 2, '토의·토론', '2'),
 (2, '4. 매체와 소통', '광고 만들기', '매체', 10, 3, '프로젝트', '2');
INSERT INTO [과학] VALUES
 (1, '1. 힘과 운동', '속력 측정 실험', '탐구', 3, 4, '실험 보고서', '1'),
 (2, '1. 힘과 운동', '운동 그래프 해석', '지식', 4, 2, '서술형', '1'),
 (1, '5. 물질의 상태', '상태 변화 관찰', '탐구', 9, 3, '관찰 <조별>', '2');
